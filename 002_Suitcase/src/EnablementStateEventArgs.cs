using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Quavavan.CoreServices;

namespace Suitcase
{
	/// <summary>
	/// The "_state" block of a core message, as key and value text.
	/// </summary>
	public class EnablementStateEventArgs : DispatcherEventArgs
	{
		public EnablementStateEventArgs(JToken state)
		{
			enablementStates = new Dictionary<string, string>();
			JObject stateObject = state as JObject;
			if (stateObject != null)
			{
				foreach (var property in stateObject.Properties())
				{
					enablementStates[property.Name] = property.Value.ToString();
				}
			}
		}

		public Dictionary<string, string> enablementStates { get; private set; }

	} // end ::class -- EnablementStateEventArgs

} // end ::namespace -- Suitcase
