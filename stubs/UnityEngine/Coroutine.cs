// Stand-in for Unity's coroutine machinery: Coroutine and YieldInstruction. A coroutine waits a
// frame on `yield return null`, and for an AsyncOperation or a WWW until it is done.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal bool done;
		IEnumerator routine;
		int waitFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		// Goes on in a later frame than the one it yielded in, once what it yielded is done.
		internal bool Ready
		{
			get
			{
				if (Engine.FrameCount <= waitFrame)
				{
					return false;
				}
				object waitFor = routine.Current;
				if (waitFor is AsyncOperation)
				{
					return ((AsyncOperation)waitFor).isDone;
				}
				if (waitFor is WWW)
				{
					return ((WWW)waitFor).isDone;
				}
				return true;
			}
		}

		// Runs to the next yield, or the end.
		internal void Advance()
		{
			try
			{
				done = !routine.MoveNext();
			}
			catch (System.Exception e)
			{
				Debug.LogException(e);
				done = true;
			}
			waitFrame = Engine.FrameCount;
		}
	}
}
