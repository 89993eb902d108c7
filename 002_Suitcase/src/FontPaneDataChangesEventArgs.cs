/*
 * Data casts the inherited dataObject to DataChangesDO and gives null on a mismatch.
 */
using Suitcase.DataObjects.FontPane;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class FontPaneDataChangesEventArgs : DataObjectEventArgs
	{

		public DataChangesDO Data
		{
			get
			{
				return dataObject as DataChangesDO;
			}
		}
	}
}
