// The game's own generic singleton base: the first instance of T is kept across scenes
// (DontDestroyOnLoad); a later instance destroys its own object.
namespace ObveZa.MonoBehaviour.Singleton
{
	public class DontDestroySingleton<T> : UnityEngine.MonoBehaviour where T : DontDestroySingleton<T>
	{
		/// <summary>
		/// The kept instance. Once its object is destroyed it compares equal to null, as Unity objects do.
		/// </summary>
		public static T Instance { get; private set; }

		/// <summary>
		/// Subclasses that declare their own Awake override this and call base.Awake() first;
		/// afterwards Instance == this tells whether this one was kept.
		/// </summary>
		protected virtual void Awake()
		{
			if ((UnityEngine.Object)Instance != null && Instance != this)
			{
				Destroy(gameObject);
				return;
			}
			Instance = (T)this;
			DontDestroyOnLoad(gameObject);
		}
	}
}
