/*
 * Data reads dataObject as PreviewModeDO; the as cast makes a mismatched or missing object come
 * back as null.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdatePreviewModeEventArgs : DataObjectEventArgs
	{
		public PreviewModeDO Data
		{
			get
			{
				return dataObject as PreviewModeDO;
			}
		}

	} // end ::class -- UpdatePreviewModeEventArgs

} // end ::namespace -- Suitcase
