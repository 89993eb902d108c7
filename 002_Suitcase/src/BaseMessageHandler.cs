using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// Reads a core message into its data object and raises the event with it on the UI thread,
	/// through the message router's event pump form. A message whose JSON does not fit the data
	/// object raises nothing.
	/// </summary>
	public class BaseMessageHandler<TDataObject, TEvent, TEventArgs> : IMessageHandler
		where TEvent : DispatcherEvent<TEventArgs>, new()
		where TEventArgs : DataObjectEventArgs, new()
	{
		private TEvent messageEvent = new TEvent();
		private GetEventPumpFormEvent GetEventPumpFormEvent = new GetEventPumpFormEvent();

		public BaseMessageHandler(IDispatcher dispatcher)
		{
		}

		/// <summary>
		/// Every message is raised on the UI thread in the order it came, so the flag changes
		/// nothing here.
		/// </summary>
		public BaseMessageHandler(IDispatcher dispatcher, bool runsOnMainLoop) : this(dispatcher)
		{
		}

		public void HandleMessage(JToken json)
		{
			TEventArgs args = new TEventArgs();
			try
			{
				args.SetDataObject((json != null) ? json.ToObject<TDataObject>() : default(TDataObject));
			}
			catch (Exception e) when (e is JsonException || e is ArgumentException || e is InvalidCastException)
			{
				Logger.Instance.WriteLine("Message not read as {0}: {1}", typeof(TDataObject).Name, e.Message);
				return;
			}

			GetEventPumpFormEventArgs formArgs = new GetEventPumpFormEventArgs();
			GetEventPumpFormEvent.OnEvent(this, formArgs);
			Form eventPumpForm = formArgs.EventPumpForm;

			if (eventPumpForm != null && eventPumpForm.InvokeRequired)
			{
				eventPumpForm.Invoke(new MethodInvoker(() => messageEvent.OnEvent(this, args)));
			}
			else
			{
				messageEvent.OnEvent(this, args);
			}
		}

	} // end ::class -- BaseMessageHandler

} // end ::namespace -- Suitcase
