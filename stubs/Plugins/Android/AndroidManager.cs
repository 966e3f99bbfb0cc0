// Stand-in for the maker's Android plug-in holder: a kept singleton carrying the AndroidBackButton.
using ObveZa.MonoBehaviour.Singleton;

namespace ObveZa.Android
{
	public class AndroidManager : DontDestroySingleton<AndroidManager>
	{
		protected override void Awake()
		{
			base.Awake();
			if (Instance == this && GetComponent<AndroidBackButton>() == null)
			{
				gameObject.AddComponent<AndroidBackButton>();
			}
		}
	}
}
