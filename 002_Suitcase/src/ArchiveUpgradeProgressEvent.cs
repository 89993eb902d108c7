/*
 * Broadcasts ArchiveUpgradeProgressEventArgs. The factory ties a BaseMessageHandler on the
 * supplied dispatcher to ProgressDialogDO payloads, the same type the args' Data property casts
 * to.
 */
using Suitcase.DataObjects;
using System.Windows.Forms;
using Quavavan.CoreServices;

namespace Suitcase
{
	public class ArchiveUpgradeProgressEvent : AutoBroadcaster<ArchiveUpgradeProgressEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<ProgressDialogDO, ArchiveUpgradeProgressEvent,
				ArchiveUpgradeProgressEventArgs>(dispatcher);
		}

	} // end ::class -- ArchiveUpgradeProgressEvent

} // end ::namespace -- Suitcase
