/*
 * Persistent singleton that raises a UIPanel's alpha to 1, switches scene asynchronously behind
 * it, then lowers it back to 0. A delegate picks the fade step each frame, and the first instance
 * starts by fading in from alpha 1.
 */
using UnityEngine;
using System.Collections;

public class SceneManager2 : MonoBehaviour
{
	public static SceneManager2 instance { get; private set; }

	public UIPanel fadeSprite;
	public float fadeTime;
	float fadeTimer;
	System.Action updateFunc;
	string nextSceneName;
	AsyncOperation asyncOperation;
	bool sceneChangeTiming;

	void Awake()
	{

		if ( instance != null )
		{
			// Later copies remove only this component, keeping the first instance.
			Destroy( this );
			return;
		}
		instance = this;
		DontDestroyOnLoad( gameObject );

		updateFunc = UpdateFadein;
		fadeTimer = fadeTime;

		if( !fadeSprite )
		{
			Debug.LogError( "fadeSprite" );
		}
	}

	void Start ()
	{

	}

	void Update()
	{
		updateFunc();
	}

	void UpdateDummy()
	{

	}

	void UpdateFadeout()
	{
		fadeTimer += Time.deltaTime;
		// Alpha is elapsed time over fadeTime: with fadeTime 0.5, 0.25 seconds in gives 0.5.
		fadeSprite.alpha = fadeTimer / fadeTime;
		if ( fadeTimer < fadeTime ) return;

		fadeTimer = fadeTime;
		updateFunc = UpdateDummy;
		sceneChangeTiming = true;
	}

	void UpdateFadein()
	{
		fadeTimer -= Time.deltaTime;
		fadeSprite.alpha = fadeTimer / fadeTime;
		if ( fadeTimer > 0f ) return;

		fadeTimer = 0f;
		updateFunc = UpdateDummy;
	}

	public void Load( string sceneName )
	{
		// A load request is ignored while another is still pending.
		if ( !string.IsNullOrEmpty( nextSceneName ) ) return;

		nextSceneName = sceneName;

		StartCoroutine( LoadCoroutine() );

		updateFunc = UpdateFadeout;
	}

	public IEnumerator LoadCoroutine()
	{
		asyncOperation = Application.LoadLevelAsync( nextSceneName );
		// Activation waits until the fade-out sets sceneChangeTiming, so the new scene appears
		// fully covered.
		asyncOperation.allowSceneActivation = false;
		while( !sceneChangeTiming ) yield return null;
		sceneChangeTiming = false;
		asyncOperation.allowSceneActivation = true;
		while( !asyncOperation.isDone ) yield return null;
		nextSceneName = null;


		updateFunc = UpdateFadein;
	}
}
