/*
 * Declares the event that carries a GetFontDisplayNamesDO, plus a factory that builds a
 * BaseMessageHandler typed on that data object and this event.
 */
#region Using directives

using Suitcase.DataObjects;

using Quavavan.CoreServices;

#endregion


namespace Suitcase
{
	public class GetFontDisplayNamesResultsEvent : AutoBroadcaster<GetFontDisplayNamesResultsEventArgs>
	{
		public static IMessageHandler CreateMessageHandler(IDispatcher dispatcher)
		{
			return new BaseMessageHandler<GetFontDisplayNamesDO, GetFontDisplayNamesResultsEvent, GetFontDisplayNamesResultsEventArgs>(dispatcher, false);
		}
	}

	public class GetFontDisplayNamesResultsEventArgs : DataObjectEventArgs
	{
		/// <summary>
		/// This is null if the payload is some other type, because the cast uses as.
		/// </summary>
		public GetFontDisplayNamesDO Data { get { return dataObject as GetFontDisplayNamesDO; } }
	}
}
