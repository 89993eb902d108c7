/*
 * Broadcasts ProgressEventArgs. Its factory builds a BaseMessageHandler on the dispatcher, typed
 * for ProgressDO, which ProgressEventArgs.Data later casts back.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ProgressEvent : AutoBroadcaster<ProgressEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<ProgressDO, ProgressEvent, ProgressEventArgs>(dispatcher);
		}

	} // end ::class -- ProgressEvent

} // end ::namespace -- Suitcase
