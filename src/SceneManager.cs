/*
 * Switches between scene root objects inside one loaded Unity scene, hiding each swap behind a
 * fade object. Start parents every listed object under this one and hides it, then picks the first
 * scene: develop.scene when the develop flag is set, else scene, with None becoming Title.
 * SceneChange only starts the fade-out and records the target; FinishFadeOut does the swap and
 * starts the fade-in, and FinishFadeIn hides the fade object.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour
{
	public const SceneManager.Scene INIT_SCENE = Scene.Title;

	[SerializeField]
	public Develop develop;

	[System.Serializable]
	public class SceneObject
	{
		public Scene scene;
		public GameObject gameObject;

		public SceneObject(GameObject gameObject, Scene scene)
		{
			this.gameObject = gameObject;
			this.scene = scene;
		}

		public GameObject IsChange(Scene scene)
		{
			if ( this.scene != scene)
				return null;
			return gameObject;
		}
	}

	[System.Serializable]
	public class Develop
	{
		public bool isDevelop;
		public Scene scene;

		public Develop(bool isDevelop, Scene scene)
		{
			this.isDevelop = isDevelop;
			this.scene = scene;
		}
	}

	[System.Serializable]
	public enum Scene
	{
		None,
		Main,
		Title,
		Game,
		Ranking,
	}

	[SerializeField]
	public SceneObject[] sceneObject;

	[SerializeField]
	public Scene scene;

	[SerializeField]
	public LoadManager load;     // フェードが乗っているゲームオブジェクト

	GameObject current;

	void Awake()
	{
		Global.scene = this.gameObject.GetComponent<SceneManager>();
	}

	// Use this for initialization
	void Start ()
	{
		InitSceneObject();
	}

	void InitSceneObject()
	{
		if ( sceneObject == null )
			return;
		for( int h = 0; h < sceneObject.Length; ++h )
		{
			if ( sceneObject[h] != null )
			{
				sceneObject[h].gameObject.transform.parent = transform;
				sceneObject[h].gameObject.SetActive(false);
			}
		}
		if ( develop != null && develop.isDevelop == false && scene == Scene.None)
			scene = Scene.Title;

		if ( develop != null && develop.isDevelop == false && scene != Scene.None)
			SceneChange(scene);
		else if( develop != null && develop.isDevelop == true && develop.scene == Scene.None )
			develop.scene = Scene.Title;

		if ( develop != null && develop.isDevelop == true && develop.scene != Scene.None)
			SceneChange(develop.scene);
	}
	// シーンの変更依頼
	public void SceneChange( Scene scene)
	{
		// With no fade object nothing happens, not even recording the target scene.
		if ( load == null )
			return;
		load.gameObject.SetActive(true);
		load.StartFadeOut();
		this.scene = scene;
	}
	// シーンの変更を行う
	void SetScene()
	{
		if ( sceneObject == null )
			return;
		for( int h = 0; h < sceneObject.Length; ++h )
		{
			if ( sceneObject[h] != null )
			{
				// The first entry whose scene matches wins; with no match the current object
				// stays.
				GameObject temp = sceneObject[h].IsChange(scene);
				if ( temp != null )
				{
					ChangeSceneObject(temp);
					scene = sceneObject[h].scene;
					break;
				}
			}
		}
	}

	void ChangeSceneObject(GameObject gameObject)
	{
		if ( current != null )
		{
			current.transform.parent = transform;
			// The outgoing object is scaled near zero, reparented here and deactivated; the
			// incoming one is unparented to the scene root at full scale.
			current.transform.localScale = Vector3.one * 0.0001f;
			current.SetActive(false);
		}

		gameObject.transform.parent = null;
		gameObject.transform.localScale = Vector3.one;
		gameObject.SetActive(true);
		current = gameObject;
	}

	public void FinishFadeIn()
	{
		load.gameObject.SetActive(false);
	}

	public void FinishFadeOut()
	{
		SetScene();
		load.StartFadeIn();
	}
}
