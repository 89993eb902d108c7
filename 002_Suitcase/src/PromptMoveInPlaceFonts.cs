/*
 * Defines the prompt-to-move-in-place-fonts event, whose payload is a SingleIDValueDO, and a
 * factory that builds the event's message handler from a dispatcher.
 */
using Quavavan.CoreServices;
using Suitcase.DataObjects;

namespace Suitcase
{
	public class PromptMoveInPlaceFontsEvent : AutoBroadcaster<PromptMoveInPlaceFontsEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<SingleIDValueDO, PromptMoveInPlaceFontsEvent, PromptMoveInPlaceFontsEventArgs>(dispatcher, false);
		}
	}

	public class PromptMoveInPlaceFontsEventArgs : DataObjectEventArgs
	{
		public PromptMoveInPlaceFontsEventArgs() { }

		public SingleIDValueDO Data
		{
			// Yields null when the stored data object is not a SingleIDValueDO.
			get { return dataObject as SingleIDValueDO; }
		}
	}
}
