/*
 * Handles QuickMatchResponseDO messages: CreateMessageHandler builds a BaseMessageHandler on the
 * dispatcher that ties them to this broadcaster and its argument type.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class GetQuickMatchResultsEvent : AutoBroadcaster<GetQuickMatchResultsEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<QuickMatchResponseDO, GetQuickMatchResultsEvent, GetQuickMatchResultsEventArgs>(dispatcher, false);
		}

	} // end ::class -- GetQuickMatchResultsEvent

} // end ::namespace -- Suitcase
