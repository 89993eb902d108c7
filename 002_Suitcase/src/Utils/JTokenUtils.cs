/*
 * Extension methods that read one named property from a JToken. Each returns a fallback when the
 * property is absent (null for classes, the given default for ToEnum, 0 for ToInt, false for
 * ToBool) and otherwise converts the token with Json.NET's ToObject.
 */
using Newtonsoft.Json.Linq;

namespace Suitcase.Utils
{
	public static class JTokenUtils
	{
		public static T ToObject<T>(this JToken json, string propname) where T : class
		{
			T result = null;

			var token = json[propname];
			if (null != token) {
				result = token.ToObject<T>();
			}

			return result;
		}

		/// <summary>
		/// T has no constraint, so any type works here, and defaultValue covers the
		/// missing-property case.
		/// </summary>
		public static T ToEnum<T>(this JToken json, string propname, T defaultValue)
		{
			T result = defaultValue;

			var token = json[propname];
			if (null != token) {
				result = token.ToObject<T>();
			}

			return result;
		}

		public static int ToInt(this JToken json, string propname)
		{
			int result = 0;

			var token = json[propname];
			if (null != token) {
				result = token.ToObject<int>();
			}

			return result;
		}

		public static bool ToBool(this JToken json, string propname)
		{
			bool result = false;

			var token = json[propname];
			if (null != token) {
				result = token.ToObject<bool>();
			}

			return result;
		}
	}
}
