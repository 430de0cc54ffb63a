// Stands in for SimpleJSON: a small node tree over Newtonsoft's JToken.
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string json) => new JSONNode(JToken.Parse(json));
	}
	public class JSONNode
	{
		readonly JToken token;
		public JSONNode(JToken token) { this.token = token; }
		public JSONNode this[string key] => new JSONNode((token as JObject)?[key]);
		public string Value => token == null || token.Type == JTokenType.Null ? "" : token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
		public int AsInt => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (int)d : 0;
		public static implicit operator string(JSONNode node) => node?.Value;
		public override string ToString() => token?.ToString(Formatting.None) ?? "";
	}
}
