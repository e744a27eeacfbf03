// Stand-ins for UnityEngine's yield instructions and Coroutine: what a coroutine may yield and how
// long it waits (null or a number: one frame; WaitForSeconds: scaled time; WaitForEndOfFrame: the
// end of the frame; a nested IEnumerator or a Coroutine: until it ends; CustomYieldInstruction:
// while keepWaiting; AsyncOperation: until isDone).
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
		internal readonly float mSeconds;

		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }

		public bool MoveNext() { return keepWaiting; }

		public virtual void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool mIsDone = true;
		internal float mProgress = 1f;

		public virtual bool isDone { get { return mIsDone; } }

		public virtual float progress { get { return mProgress; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		enum Wait { Frame, Seconds, EndOfFrame, Custom, Async, Routine }

		internal readonly MonoBehaviour mOwner;
		internal readonly IEnumerator mRoutine;
		internal readonly string mMethodName;
		internal bool mDone;
		readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		Wait mWait;
		int mYieldFrame;
		double mWakeTime;
		object mWaitObj;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			mOwner = owner;
			mRoutine = routine;
			mMethodName = methodName;
			mStack.Push(routine);
		}

		internal void Stop()
		{
			mDone = true;
			mStack.Clear();
		}

		internal bool IsReady(bool endOfFrame)
		{
			if (mWait == Wait.EndOfFrame)
				return endOfFrame && Time.frameCount >= mYieldFrame;
			if (endOfFrame || Time.frameCount <= mYieldFrame)
				return false;
			switch (mWait)
			{
				case Wait.Seconds: return Time.sTime + 1e-5 >= mWakeTime;
				case Wait.Custom: return !((CustomYieldInstruction)mWaitObj).keepWaiting;
				case Wait.Async: return ((AsyncOperation)mWaitObj).isDone;
				case Wait.Routine: return ((Coroutine)mWaitObj).mDone;
				default: return true;
			}
		}

		// a coroutine waiting on this one (yield return StartCoroutine(...)) goes on in the same frame
		void ResumeWaiters()
		{
			foreach (Coroutine co in SceneObjects.sCoroutines.ToArray())
				if (!co.mDone && co.mWait == Wait.Routine && co.mWaitObj == (object)this && !co.mOwner.mDestroyed && co.mOwner.gameObject.mActiveCache)
					co.Advance();
		}

		// runs the routine to its next yield and records what it waits for
		internal void Advance()
		{
			while (!mDone)
			{
				IEnumerator top = mStack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (mDone)		// its owner was destroyed during this step
					return;
				if (!more)
				{
					mStack.Pop();
					if (mStack.Count == 0)
					{
						mDone = true;
						ResumeWaiters();
						return;
					}
					continue;
				}
				object y = top.Current;
				mYieldFrame = Time.frameCount;
				mWaitObj = y;
				if (y is CustomYieldInstruction)
					mWait = Wait.Custom;
				else if (y is IEnumerator)
				{
					mStack.Push((IEnumerator)y);
					continue;
				}
				else if (y is Coroutine)
				{
					if (((Coroutine)y).mDone)
						continue;
					mWait = Wait.Routine;
				}
				else if (y is WaitForSeconds)
				{
					mWait = Wait.Seconds;
					mWakeTime = Time.sTime + ((WaitForSeconds)y).mSeconds;
				}
				else if (y is WaitForEndOfFrame)
				{
					mWait = Wait.EndOfFrame;
					if (SceneObjects.sInEndOfFrame)
						mYieldFrame++;
				}
				else if (y is AsyncOperation)
					mWait = Wait.Async;
				else
					mWait = Wait.Frame;
				return;
			}
		}
	}
}
