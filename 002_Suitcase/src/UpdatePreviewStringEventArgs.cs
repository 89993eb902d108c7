using Suitcase.DataObjects;

namespace Suitcase
{
	public class UpdatePreviewStringEventArgs : DataObjectEventArgs
	{
		public new PreviewStringDO Data
		{
			get
			{
				return dataObject as PreviewStringDO;
			}
		}

	} // end ::class -- UpdatePreviewStringEventArgs

} // end ::namespace -- Suitcase
