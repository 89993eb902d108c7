/*
 * Broadcasts UpdateDocumentFontsEventArgs, with a factory that builds a BaseMessageHandler on the
 * given dispatcher, typed for the DocumentFontsDO payloads that the args read back.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class UpdateDocumentFontsEvent : AutoBroadcaster<UpdateDocumentFontsEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<DocumentFontsDO, UpdateDocumentFontsEvent,
				UpdateDocumentFontsEventArgs>(dispatcher);
		}

	} // end ::class -- UpdateDocumentFontsEvent

} // end ::namespace -- Suitcase
