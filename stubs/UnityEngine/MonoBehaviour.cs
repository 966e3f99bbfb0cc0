// Stand-in for Unity's MonoBehaviour: the base of the game's scripts. Engine calls their Awake,
// OnEnable, Start, Update, LateUpdate, OnDisable and OnDestroy; coroutines run here.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Runs the routine to its first yield now; it goes on in the frame's coroutine phase.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			Engine.coroutines.Add(coroutine);
			coroutine.Advance();
			return coroutine;
		}
	}
}
