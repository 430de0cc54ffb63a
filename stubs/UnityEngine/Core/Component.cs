// Part of the Unity engine stand-in: Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject?.transform;
		public override string name { get => gameObject?.name; set { if (gameObject != null) gameObject.name = value; } }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}
	public class Behaviour : Component
	{
		internal bool engineOn = true, engineLive, engineAwoken, engineStarted;
		public bool enabled { get => engineOn; set { if (engineOn != value) { engineOn = value; Engine.Refresh(this); } } }
		public bool isActiveAndEnabled => engineLive;
	}
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!"); return null; }
			return Engine.Begin(this, routine, null);
		}
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = Engine.Method(GetType(), methodName, value == null ? 0 : 1);
			var r = m == null ? null : m.Invoke(this, value == null ? null : new[] { value }) as IEnumerator;
			if (r == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var c = StartCoroutine(r);
			if (c != null) c.method = methodName;
			return c;
		}
		public void StopCoroutine(Coroutine routine) => Engine.Stop(c => c == routine);
		public void StopCoroutine(IEnumerator routine) => Engine.Stop(c => c.owner == this && c.routine == routine);
		public void StopCoroutine(string methodName) => Engine.Stop(c => c.owner == this && c.method == methodName);
		public void StopAllCoroutines() => Engine.Stop(c => c.owner == this && !c.method.StartsWith("\0"));
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Begin(this, Invoker(methodName, time, repeatRate), "\0" + methodName);
		IEnumerator Invoker(string m, float t, float rate)
		{
			yield return new WaitForSeconds(t);
			while (true) { Engine.Call(this, m); if (rate < 0) yield break; yield return new WaitForSeconds(rate); }
		}
		public void CancelInvoke() => Engine.Stop(c => c.owner == this && c.method.StartsWith("\0"));
		public void CancelInvoke(string methodName) => Engine.Stop(c => c.owner == this && c.method == "\0" + methodName);
		public bool IsInvoking(string methodName) => Engine.coroutines.Exists(c => c.owner == this && !c.done && c.method == "\0" + methodName);
	}
}
