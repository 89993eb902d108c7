/*
 * Broadcasts UpdateFontInfoTrackedDocumentsEventArgs. The factory hands the dispatcher to a
 * BaseMessageHandler typed with FontInfoTrackedDocumentsTabDO from the FontPane namespace, the
 * type the args cast dataObject to.
 */
using Suitcase.DataObjects.FontPane;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateFontInfoTrackedDocumentsEvent : AutoBroadcaster<UpdateFontInfoTrackedDocumentsEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<FontInfoTrackedDocumentsTabDO, UpdateFontInfoTrackedDocumentsEvent,
				UpdateFontInfoTrackedDocumentsEventArgs>(dispatcher);
		}

	} // end ::class -- UpdateFontInfoTrackedDocumentsEvent

} // end ::namespace -- Suitcase
