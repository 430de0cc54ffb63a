// Stands in for the JSONObject library (global namespace): a node over Newtonsoft's JToken.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }
	readonly JToken token;
	JSONObject(JToken token) { this.token = token; }
	public JSONObject() : this(new JObject()) { }
	public JSONObject(Type type) : this(type == Type.ARRAY ? new JArray() : type == Type.OBJECT ? new JObject() : JValue.CreateNull()) { }
	public JSONObject(string json) : this(string.IsNullOrEmpty(json) ? JValue.CreateNull() : JToken.Parse(json)) { }
	static JToken Token(object value) => value is JSONObject o ? o.token : value == null ? JValue.CreateNull() : JToken.FromObject(value);
	public void AddField(string name, object value) => ((JObject)token)[name] = Token(value);
	public void Add(object value) => ((JArray)token).Add(Token(value));
	public bool HasField(string name) => token is JObject o && o.ContainsKey(name);
	public void RemoveField(string name) => (token as JObject)?.Remove(name);
	public JSONObject GetField(string name) => token is JObject o && o[name] is JToken t ? new JSONObject(t) : null;
	public JSONObject this[string name] => GetField(name);
	public JSONObject this[int index] => list[index];
	public List<JSONObject> list => token is JObject o ? o.Properties().Select(p => new JSONObject(p.Value)).ToList() : token.Children().Select(t => new JSONObject(t)).ToList();
	public int Count => token is JContainer c ? c.Count : 0;
	public string str => token.Type == JTokenType.String ? (string)token : null;
	public static explicit operator bool(JSONObject o) => o != null && o.token.Type == JTokenType.Boolean && (bool)o.token;
	public override string ToString() => token.ToString(Formatting.None);
}
