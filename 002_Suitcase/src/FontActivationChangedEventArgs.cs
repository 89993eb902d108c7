using Suitcase.DataObjects;

namespace Suitcase
{
	public class FontActivationChangedEventArgs : DataObjectEventArgs
	{
		public new FontActivationChangedDO Data
		{
			get
			{
				return dataObject as FontActivationChangedDO;
			}
		}

	} // end ::class -- FontActivationChangedEventArgs

} // end ::namespace -- Suitcase
