/*
 * Reports a failed preview activation for a font, with a raw error number.
 */
using Newtonsoft.Json;
using Suitcase.UICoreInterface;

namespace Suitcase.DataObjects
{
	public class PreviewActivationFailedResponseDO
	{
		public PreviewActivationFailedResponseDO() { }

		[JsonProperty("id")]
		public int FontID { get;set; }

		[JsonProperty("error")]
		public int _err { get; set; }

		/// <summary>
		/// Casts the number to AgentError; values the enum does not define pass through unchanged.
		/// </summary>
		public AgentError Error { get => (AgentError)_err; }
	}
}
