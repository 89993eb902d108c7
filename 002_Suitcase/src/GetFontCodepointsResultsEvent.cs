/*
 * Handles GetFontCodepointsResponseDO messages: CreateMessageHandler builds a BaseMessageHandler
 * on the dispatcher that ties them to this broadcaster and its argument type.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class GetFontCodepointsResultsEvent : AutoBroadcaster<GetFontCodepointsResultsEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<GetFontCodepointsResponseDO, GetFontCodepointsResultsEvent, GetFontCodepointsResultsEventArgs>(dispatcher, false);
		}

	} // end ::class -- GetFontCodepointsResultsEvent

} // end ::namespace -- Suitcase
