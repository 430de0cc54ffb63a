// Stands in for the appICE analytics SDK (semusi.appICE): records events, alias and custom variables in the process only.
using System.Collections.Generic;

namespace semusi
{
	public static class appICE
	{
		public static bool started;
		public static string alias;
		public static readonly Dictionary<string, object> customVariables = new Dictionary<string, object>();
		public static readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();
		public static void startContext() => started = true;
		public static void setAlias(string name) => alias = name;
		public static void setCustomVariable(string key, object value) => customVariables[key] = value;
		public static void tagEvent(string name, Dictionary<string, string> data = null) => events.Add(new KeyValuePair<string, Dictionary<string, string>>(name, data == null ? null : new Dictionary<string, string>(data)));
	}
}
