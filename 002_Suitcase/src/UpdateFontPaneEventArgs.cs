using Suitcase.DataObjects;
using Suitcase.DataObjects.FontPane;

namespace Suitcase
{
	public class UpdateFontPaneEventArgs : DataObjectEventArgs
	{
		public new FontPaneDO Data
		{
			get
			{
				return dataObject as FontPaneDO;
			}
		}

	} // end ::class -- UpdateFontPaneEventArgs

} // end ::namespace -- Suitcase
