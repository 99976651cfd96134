// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal float resumeTime;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			stack.Push(routine);
		}

		// Runs up to the next yield; false once finished.
		internal void Advance()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Host.Report(e); more = false; stack.Clear(); }
				if (done) return;
				if (!more)
				{
					if (stack.Count > 0) stack.Pop();
					if (stack.Count == 0) { done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				waitingFor = y;
				if (y is WaitForSeconds w) resumeTime = Time.time + w.seconds;
				return;
			}
		}

		internal bool Ready(bool endOfFrame)
		{
			if (waitingFor is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (waitingFor is WaitForSeconds) return Time.time >= resumeTime;
			if (waitingFor is Coroutine c) return c.done;
			return true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(this, routine);
			coroutines.Add(c);
			c.Advance();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine == null) return;
			routine.done = true;
			coroutines.Remove(routine);
		}
		public void StopCoroutine(IEnumerator routine) { StopCoroutine(coroutines.Find(c => c.routine == routine)); }
		public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.FindAll(c => c.routine.GetType().Name.Contains("<" + methodName + ">"))) StopCoroutine(c); }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) StopCoroutine(c); }

		/// <summary>
		/// InvokeRepeating takes any repeat rate here and adds the call to the host's list. Unity
		/// throws when the rate is at or below a tiny positive limit.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Host.Invocation { target = this, method = methodName, at = Time.time + time, rate = repeatRate }); }

		public static void print(object message) { Debug.Log(message); }

		internal override void Reset() { base.Reset(); coroutines = new List<Coroutine>(); }
	}
}
