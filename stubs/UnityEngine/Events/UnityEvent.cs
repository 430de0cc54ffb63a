// Part of the Unity engine stand-in: UnityEngine.Events (UnityAction delegates, UnityEvent with working listeners).
using System.Collections.Generic;
namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 a);
	public abstract class UnityEventBase<D> where D : System.Delegate
	{
		protected readonly List<D> listeners = new List<D>();
		public void AddListener(D call) => listeners.Add(call);
		public void RemoveListener(D call) => listeners.Remove(call);
		public void RemoveAllListeners() => listeners.Clear();
	}
	[System.Serializable]
	public class UnityEvent : UnityEventBase<UnityAction>
	{
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}
	[System.Serializable]
	public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
	{
		public void Invoke(T0 a) { foreach (var l in listeners.ToArray()) l(a); }
	}
}
