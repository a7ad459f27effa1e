using System.Collections.Generic;

namespace ExtensionMethods
{
	public static class DictionaryExtensions
	{
		/// <summary>
		/// The value of the key, or null when the key is missing.
		/// </summary>
		public static object GetValueOrNull(this Dictionary<string, object> dictionary, string key)
		{
			object value;
			dictionary.TryGetValue(key, out value);
			return value;
		}
	}
}
