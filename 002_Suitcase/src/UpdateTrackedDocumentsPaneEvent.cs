/*
 * Broadcasts UpdateTrackedDocumentsPaneEventArgs. The factory constructs a BaseMessageHandler for
 * the given dispatcher, typed with TrackedDocumentsPaneDO from the FontPane namespace, matching
 * the cast in the args' Data.
 */
using Suitcase.DataObjects.FontPane;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateTrackedDocumentsPaneEvent : AutoBroadcaster<UpdateTrackedDocumentsPaneEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<TrackedDocumentsPaneDO, UpdateTrackedDocumentsPaneEvent,
				UpdateTrackedDocumentsPaneEventArgs>(dispatcher);
		}

	} // end ::class -- UpdateTrackedDocumentsPaneEvent

} // end ::namespace -- Suitcase
