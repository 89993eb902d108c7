/*
 * Data returns the stored dataObject cast to CollectDocumentResponseDO, or null if nothing of that
 * type was stored.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class CollectDocumentResponseEventArgs : DataObjectEventArgs
	{
		public CollectDocumentResponseDO Data
		{
			get
			{
				return dataObject as CollectDocumentResponseDO;
			}
		}

	} // end ::class -- CollectDocumentResponseEventArgs

} // end ::namespace -- Suitcase
