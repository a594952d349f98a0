// Stand-in for the Unity engine: coroutines and what they wait for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>
	/// Only isDone exists here, and it turns true once Engine.frame is past the stored frame;
	/// Unity's AsyncOperation also has progress, priority, allowSceneActivation and completed.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal int frame;

		public bool isDone { get { return Engine.frame > frame; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		object waitingFor;
		float resumeAt;
		int yieldedFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
		}

		// phase: 0 the update, 1 after a fixed step, 2 the end of the frame
		internal bool Ready(int phase)
		{
			if (done)
				return false;
			if (waitingFor is WaitForFixedUpdate)
				return phase == 1;
			if (waitingFor is WaitForEndOfFrame)
				return phase == 2;
			if (phase != 0)
				return false;
			if (waitingFor is WaitForSeconds)
				return Time.time >= resumeAt;
			if (waitingFor is Coroutine)
				return ((Coroutine)waitingFor).done;
			return Engine.frame > yieldedFrame;
		}

		// Runs the routine to its next yield.
		internal void Resume()
		{
			while (!done) {
				IEnumerator top = stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					done = true;
					Engine.Report(e);
					return;
				}
				if (!more) {
					stack.Pop();
					if (stack.Count == 0)
						done = true;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) {
					stack.Push((IEnumerator)current);
					continue;
				}
				waitingFor = current;
				yieldedFrame = Engine.frame;
				if (current is WaitForSeconds)
					resumeAt = Time.time + ((WaitForSeconds)current).seconds;
				if (current is Coroutine && ((Coroutine)current).done)
					continue;
				return;
			}
		}
	}
}
