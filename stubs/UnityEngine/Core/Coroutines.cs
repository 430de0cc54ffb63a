// Part of the Unity engine stand-in: coroutine yield types and AsyncOperation.
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
		internal string method = "";
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal bool finished = true;
		public virtual bool isDone => finished;
		public virtual float progress => isDone ? 1f : 0f;
		public bool allowSceneActivation { get; set; } = true;
	}
}
