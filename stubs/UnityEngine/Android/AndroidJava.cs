// Stands in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy) with no device behind it: calls answer default values.
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		static T Answer<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default;
		public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName);
		public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName);
		public T GetStatic<T>(string fieldName) => Answer<T>(fieldName);
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
		public virtual AndroidJavaObject Invoke(string methodName, object[] args) =>
			GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)?.Invoke(this, args) as AndroidJavaObject;
	}
}
