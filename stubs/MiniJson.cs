// Stand-in for EasyMobile's MiniJSON, handing on to System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace EasyMobile.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json) => Convert(JsonDocument.Parse(json).RootElement);

		public static string Serialize(object value) => JsonSerializer.Serialize(value);

		/// <summary>
		/// Every number becomes a double here; MiniJSON gives whole numbers as long.
		/// </summary>
		private static object Convert(JsonElement element) => element.ValueKind switch
		{
			JsonValueKind.Object => element.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value)),
			JsonValueKind.Array => element.EnumerateArray().Select(Convert).ToList(),
			JsonValueKind.String => element.GetString(),
			JsonValueKind.Number => element.GetDouble(),
			JsonValueKind.Null => null,
			_ => element.GetBoolean(),
		};
	}
}
