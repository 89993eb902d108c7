/*
 * Typed accessor over dataObject: Data returns it as ShowRemoveDocumentsConfirmationDO, or null
 * when the stored object is absent or of another type.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowRemoveDocumentsConfirmationEventArgs : DataObjectEventArgs
	{
		public ShowRemoveDocumentsConfirmationDO Data
		{
			get
			{
				return dataObject as ShowRemoveDocumentsConfirmationDO;
			}
		}

	} // end ::class -- ShowRemoveDocumentsConfirmationEventArgs

} // end ::namespace -- Suitcase
