/*
 * Data exposes the inherited dataObject as FontViewModeDO, and reads as null for any other type.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateFontViewModeEventArgs : DataObjectEventArgs
	{
		public FontViewModeDO Data
		{
			get
			{
				return dataObject as FontViewModeDO;
			}
		}

	} // end ::class -- UpdateFontViewModeEventArgs

} // end ::namespace -- Suitcase
