/*
 * SelectedDocs starts as an empty HashSet of TrackedDocumentDO, so it stays non-null until
 * reassigned and holds no duplicate entries.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quavavan.CoreServices;
using Suitcase.DataObjects;

namespace Suitcase
{
	public class GetSelectedTrackedDocumentsEventArgs : DispatcherEventArgs
	{
		public GetSelectedTrackedDocumentsEventArgs()
		{
			SelectedDocs = new HashSet<TrackedDocumentDO>();
		}

		public ISet<TrackedDocumentDO> SelectedDocs
		{
			get;
			set;
		}
	}
}
