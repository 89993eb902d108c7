/*
 * Declares the event that carries an ErrorDO, plus a factory that builds a BaseMessageHandler
 * typed on ErrorDO and this event for a dispatcher.
 */
#region Using directives


using Suitcase.DataObjects;

using Quavavan.CoreServices;

#endregion


namespace Suitcase
{
	public class DisplayErrorMessageEvent : AutoBroadcaster<DisplayErrorMessageEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<ErrorDO, DisplayErrorMessageEvent, DisplayErrorMessageEventArgs>(dispatcher, false);
		}
	}

	public class DisplayErrorMessageEventArgs : DataObjectEventArgs
	{
		/// <summary>
		/// This is null when the carried object is not an ErrorDO, because the cast uses as.
		/// </summary>
		public ErrorDO Data { get { return dataObject as ErrorDO; } }
	}
}
