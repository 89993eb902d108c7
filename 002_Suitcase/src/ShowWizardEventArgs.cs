/*
 * Each read of Data sets ShowWizard to true on the stored ShowViewDO itself, so the stored object
 * must be a ShowViewDO.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ShowWizardEventArgs : DataObjectEventArgs
	{
		public ShowViewDO Data
		{
			get
			{
				ShowViewDO showView = dataObject as ShowViewDO;
				showView.ShowWizard = true;
				return showView;
			}
		}

    } // end ::class -- ShowWizardEventArgs

} // end ::namespace -- Suitcase
