/*
 * Data casts the inherited dataObject to TileViewSelectedIDsDO and returns null when the field
 * holds anything else or nothing.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateListViewSelectionEventArgs : DataObjectEventArgs
	{
		public TileViewSelectedIDsDO Data
		{
			get
			{
				return dataObject as TileViewSelectedIDsDO;
			}
		}

	} // end ::class -- UpdateListViewSelectionEventArgs

} // end ::namespace -- Suitcase
