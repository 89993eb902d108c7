/*
 * These args give typed access to dataObject as TrackedDocumentsPaneDO; Data returns null if the
 * stored object is of another type or absent.
 */
using Suitcase.DataObjects.FontPane;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateTrackedDocumentsPaneEventArgs : DataObjectEventArgs
	{
		public TrackedDocumentsPaneDO Data
		{
			get
			{
				return dataObject as TrackedDocumentsPaneDO;
			}
		}

	} // end ::class -- UpdateTrackedDocumentsPaneEventArgs

} // end ::namespace -- Suitcase
