/*
 * Handles GetCodepointDataResponseDO messages: CreateMessageHandler builds a BaseMessageHandler on
 * the dispatcher that ties them to this broadcaster and its argument type.
 */
using Suitcase.DataObjects;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class GetCodepointDataResultsEvent : AutoBroadcaster<GetCodepointDataResultsEventArg>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<GetCodepointDataResponseDO, GetCodepointDataResultsEvent, GetCodepointDataResultsEventArg>(dispatcher, false);
		}

	} // end ::class -- GetCodepointDataResultsEvent

} // end ::namespace -- Suitcase
