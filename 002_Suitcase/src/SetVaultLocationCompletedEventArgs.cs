/*
 * These args expose the stored dataObject as SetVaultLocationResultsDO through Data, which is null
 * if the object is of another type.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class SetVaultLocationCompletedEventArgs : DataObjectEventArgs
	{
		public SetVaultLocationResultsDO Data
		{
			get
			{
				return dataObject as SetVaultLocationResultsDO;
			}
		}

	} // end ::class -- SetVaultLocationCompletedEventArgs

} // end ::namespace -- Suitcase
