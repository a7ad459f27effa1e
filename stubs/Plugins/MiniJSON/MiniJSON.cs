// Stands in for MiniJSON (the namespace form and the old Utils.MiniJSON class): decoding handed on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
	/// <summary>Decodes JSON into Dictionary&lt;string, object&gt;, List&lt;object&gt;, long, double, string, bool and null.</summary>
	public static class Json
	{
		/// <summary>The decoded value, or null when the text is not JSON.</summary>
		public static object Deserialize(string json)
		{
			return Decode(json, false);
		}

		internal static object Decode(string json, bool oldStyle)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
					return Convert(document.RootElement, oldStyle);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>Old style: Hashtable, ArrayList and every number a double.</summary>
		static object Convert(JsonElement element, bool oldStyle)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					IDictionary map = oldStyle ? (IDictionary)new Hashtable() : new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
						map[property.Name] = Convert(property.Value, oldStyle);
					return map;
				case JsonValueKind.Array:
					IList list = oldStyle ? (IList)new ArrayList() : new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
						list.Add(Convert(item, oldStyle));
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					if (!oldStyle && element.TryGetInt64(out whole))
						return whole;
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}

namespace Utils
{
	/// <summary>The old-style MiniJSON class, as Utils.JSONUtils calls it.</summary>
	public class MiniJSON
	{
		/// <summary>Hashtable, ArrayList, double, string, bool or null; null too when the text is not JSON.</summary>
		public static object jsonDecode(string json)
		{
			return global::MiniJSON.Json.Decode(json, true);
		}
	}
}
