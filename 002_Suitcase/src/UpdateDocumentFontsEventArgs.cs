/*
 * Data casts dataObject to DocumentFontsDO; when the stored object is absent or of another type,
 * it returns null.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateDocumentFontsEventArgs : DataObjectEventArgs
	{
		public DocumentFontsDO Data
		{
			get
			{
				return dataObject as DocumentFontsDO;
			}
		}

	} // end ::class -- UpdateDocumentFontsEventArgs

} // end ::namespace -- Suitcase
