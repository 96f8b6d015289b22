// Stand-in for the UnityEngine engine API (YieldInstruction, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate, Coroutine, AsyncOperation) and the engine's coroutine and Invoke scheduler.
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

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
	}

	public static partial class Engine
	{
		internal enum Phase { Fixed, Update, EndOfFrame }

		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var co = new Coroutine { owner = owner, routine = routine, method = method };
			if (routine == null) { co.done = true; return co; }
			if (!owner.m_go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; break; }
				if (co.done) break;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { co.stack.Push(nested); continue; }
				co.wait = y;
				co.frame = Time.frameCount;
				WaitForSeconds w = y as WaitForSeconds;
				co.resumeAt = w != null ? Time.time + w.seconds : 0f;
				return;
			}
			coroutines.Remove(co);
			foreach (Coroutine waiting in coroutines.ToArray())
				if (waiting.wait == co && !waiting.done) Advance(waiting);   // a coroutine waiting on this one goes on at once
		}

		static bool Ready(Coroutine co, Phase phase)
		{
			object w = co.wait;
			if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
			if (phase != Phase.Update) return false;
			if (w is WaitForSeconds) return Time.time >= co.resumeAt && Time.frameCount > co.frame;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).done;
			return Time.frameCount > co.frame;
		}

		static void ResumeCoroutines(Phase phase)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				// Only destruction ends a coroutine in this stub; Unity also stops an object's
				// coroutines when the object is deactivated.
				if (co.owner.destroyed) { co.done = true; coroutines.Remove(co); continue; }
				if (Ready(co, phase)) Advance(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string method, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner != owner) continue;
				if (method != null && co.method != method) continue;
				if (routine != null && co.routine != routine) continue;
				co.done = true;
				coroutines.Remove(co);
			}
		}

		// ---------------------------------------------------------------- Invoke
		sealed class PendingInvoke { public MonoBehaviour owner; public string method; public float due, repeat; }
		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new PendingInvoke { owner = owner, method = method, due = Time.time + time, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (PendingInvoke p in invokes.ToArray())
			{
				if (!invokes.Contains(p) || p.due > Time.time) continue;
				if (p.owner.destroyed) { invokes.Remove(p); continue; }
				if (p.repeat > 0f) p.due += p.repeat; else invokes.Remove(p);
				bool found;
				Invoke(p.owner, p.method, null, out found);
				if (!found) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
			}
		}
	}
}
