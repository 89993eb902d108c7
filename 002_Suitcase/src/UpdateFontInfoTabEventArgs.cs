using Suitcase.DataObjects;

namespace Suitcase
{
	public class UpdateFontInfoTabEventArgs : DataObjectEventArgs
	{
		public new FontInfoSelectedTabDO Data
		{
			get
			{
				return dataObject as FontInfoSelectedTabDO;
			}
		}

	} // end ::class -- UpdateFontInfoTabEventArgs

} // end ::namespace -- Suitcase
