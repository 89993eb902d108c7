/*
 * The contract for any object that consumes a JSON message as a JToken.
 */
using Newtonsoft.Json.Linq;

namespace Suitcase
{
    public interface IMessageHandler
	{
		void HandleMessage(JToken json);
	}
}
