/*
 * Data exposes dataObject as a ProgressDialogDO; the as cast yields null for a missing or
 * differently typed object.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ArchiveUpgradeProgressEventArgs : DataObjectEventArgs
	{
		public ProgressDialogDO Data
		{
			get
			{
				return dataObject as ProgressDialogDO;
			}
		}

    } // end ::class -- ArchiveUpgradeProgressEventArgs

} // end ::namespace -- Suitcase
