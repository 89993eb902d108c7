/*
 * Data casts the inherited dataObject to ShowRemoveFontContainersConfirmationDO with as, so an
 * object of a different type, or none, yields null.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowRemoveFontContainersConfirmationEventArgs : DataObjectEventArgs
	{
		public ShowRemoveFontContainersConfirmationDO Data
		{
			get
			{
				return dataObject as ShowRemoveFontContainersConfirmationDO;
			}
		}

	} // end ::class -- ShowRemoveFontContainersConfirmationEventArgs

} // end ::namespace -- Suitcase
