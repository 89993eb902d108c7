using Suitcase.DataObjects;

namespace Suitcase
{
	public class PreviewActivationCompleteEventArgs : DataObjectEventArgs
	{
		public new SingleIDValueDO Data
		{
			get
			{
				return dataObject as SingleIDValueDO;
			}
		}

	} // end ::class -- PreviewActivationCompleteEventArgs

} // end ::namespace -- Suitcase
