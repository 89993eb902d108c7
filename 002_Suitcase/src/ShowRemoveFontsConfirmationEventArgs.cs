/*
 * These args return dataObject as ShowRemoveFontsConfirmationDO through Data; mismatched or
 * missing objects come back as null.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowRemoveFontsConfirmationEventArgs : DataObjectEventArgs
	{
		public ShowRemoveFontsConfirmationDO Data
		{
			get
			{
				return dataObject as ShowRemoveFontsConfirmationDO;
			}
		}

	} // end ::class -- ShowRemoveFontsConfirmationEventArgs

} // end ::namespace -- Suitcase
