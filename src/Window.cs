/*
 * Animates a panel open and closed by tweening its local Y scale between a near-zero value and 1
 * with iTween. Listed child objects are hidden during the tween and shown once it finishes
 * opening. Method names configured per target are then sent by SendMessage when either tween
 * completes. openFlag turns repeated Open or Close calls into no-ops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ウインドウテーブルを含むスクリプト
/// </summary>
public class Window : MonoBehaviour
{

	/// <summary>
	/// 開閉にかかる時間
	/// </summary>
	public float openCloseTime;
	/// <summary>
	/// 開閉中は非表示にするオブジェクト
	/// </summary>
	public List<GameObject> tweenInvisibleObjects;
	/// <summary>
	/// 開閉完了時にメッセージを送る先
	/// </summary>
	public List<SendGameObject> sendGameObjects;
	/// <summary>
	/// False after Awake, so the first Open always runs and a Close before any Open does nothing.
	/// </summary>
	private bool openFlag = false;
	
	void Awake () {
		Init ();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// ボタンテーブルの初期化処理
	/// </summary>
	public void Init() {
		if (!gameObject.activeSelf) {
			gameObject.SetActive (true);
		}
		// The panel starts collapsed to a sliver of its height with its listed children hidden,
		// matching the state Open expects to tween from.
		transform.localScale = new Vector3 (1, 0.00001f, 1);
		for (int i = 0; i < tweenInvisibleObjects.Count; i++) {
			tweenInvisibleObjects[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// ボタンテーブルの開く処理
	/// </summary>
	public void Open() {
		if (openFlag) {
			return;
		}
		openFlag = true;
		// The scale is reset so every open animates the full range even if a close tween was still
		// running.
		transform.localScale = new Vector3 (1, 0.00001f, 1);
		Hashtable hash = new Hashtable ();
		hash.Add ("y", 1f);
		hash.Add ("time", openCloseTime);
		hash.Add ("islocal", true);
		hash.Add ("easetype", iTween.EaseType.linear);
		// iTween calls OpenTweenFinish by name on this gameObject when the scale reaches 1, so
		// renaming that method silently breaks the callback.
		hash.Add ("oncomplete", "OpenTweenFinish");
		hash.Add ("oncompletetarget", this.gameObject);
		iTween.ScaleTo(this.gameObject, hash);
	}
	void OpenTweenFinish() {
		for (int i = 0; i < tweenInvisibleObjects.Count; i++) {
			tweenInvisibleObjects[i].gameObject.SetActive(true);
		}
		for (int i = 0; i < sendGameObjects.Count; i++) {
			// Targets with an empty method name are skipped, so one entry can listen only for open
			// or only for close.
			if (!string.IsNullOrEmpty(sendGameObjects[i].openCompleteSendMethod)) {
				sendGameObjects[i].gameObject.SendMessage(sendGameObjects[i].openCompleteSendMethod);
			}
		}
	}

	/// <summary>
	/// ボタンテーブルを閉じる処理処理
	/// </summary>
	public void Close() {
		if (!openFlag) {
			return;
		}
		openFlag = false;
		Hashtable hash = new Hashtable ();
		hash.Add ("y", 0.00001f);
		hash.Add ("time", openCloseTime);
		hash.Add ("islocal", true);
		hash.Add ("easetype", iTween.EaseType.linear);
		hash.Add ("oncomplete", "CloseTweenFinish");
		hash.Add ("oncompletetarget", this.gameObject);
		iTween.ScaleTo(this.gameObject, hash);
		
		// Children are hidden immediately, before the collapse, and hidden again in
		// CloseTweenFinish in case something re-enabled them meanwhile.
		for (int i = 0; i < tweenInvisibleObjects.Count; i++) {
			tweenInvisibleObjects[i].gameObject.SetActive(false);
		}
	}
	void CloseTweenFinish() {
		for (int i = 0; i < tweenInvisibleObjects.Count; i++) {
			tweenInvisibleObjects[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < sendGameObjects.Count; i++) {
			if (!string.IsNullOrEmpty(sendGameObjects[i].closeCompleteSendMethod)) {
				sendGameObjects[i].gameObject.SendMessage(sendGameObjects[i].closeCompleteSendMethod);
			}
		}
	}

	/// <summary>
	/// ビューの開閉完了時、メッセージを送る GameObjectと文字列
	/// </summary>
	[System.Serializable]
	public class SendGameObject {

		/// <summary>
		/// ビューの開閉完了時、メッセージを送る GameObject
		/// </summary>
		public GameObject gameObject;
		/// <summary>
		/// 開封完了時、送る文字列
		/// </summary>
		public string openCompleteSendMethod;
		/// <summary>
		/// 閉封完了時、送る文字列
		/// </summary>
		public string closeCompleteSendMethod;

	}

}
