/*
 * Data unwraps dataObject as ShowMachineLicenseDialogDO with an as cast, so a missing or
 * mismatched object reads as null.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowMachineLicenseDialogEventArgs : DataObjectEventArgs
	{
		public ShowMachineLicenseDialogDO Data
		{
			get
			{
				return dataObject as ShowMachineLicenseDialogDO;
			}
		}

	} // end ::class -- ShowMachineLicenseDialogEventArgs

} // end ::namespace -- Suitcase
