/*
 * Data exposes dataObject cast to PreviewSizeDO, or null when the stored object is not of that
 * type.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdatePreviewSizeEventArgs : DataObjectEventArgs
	{
		public PreviewSizeDO Data
		{
			get
			{
				return dataObject as PreviewSizeDO;
			}
		}

	} // end ::class -- UpdatePreviewSizeEventArgs

} // end ::namespace -- Suitcase
