/*
 * Runs the settings window: the toggles flip the mute and notification flags in SaveData, and
 * Update re-syncs both check sprites every frame, so changes made elsewhere show too. Start closes
 * the window and picks the label sprites by country.
 */
using UnityEngine;

/// <summary>
/// 設定画面Windowの制御
/// </summary>
public class Setting : MonoBehaviour
{
	public UISprite SoundCheckSprite;
	public UISprite NotificationCheckSprite;
	public MessageWindow window;
	public UISprite notificationLabel;
	public UISprite soundLabel;

	void Awake()
	{
	}

	void Start()
	{
		InitWindow();
	}
	
	void Update()
	{
		MuteButtonSpriteUpdate();
		NotificationSpriteUpdate();
	}

	void InitMute()
	{
		MuteButtonSpriteUpdate();
	}
	
	/// <summary>
	/// The flag flips first, so BGM play or stop follows the new state.
	/// </summary>
	void ToggleMute()
	{
		SaveData.instance.data.muteFlag = !SaveData.instance.data.muteFlag;
		MuteButtonSpriteUpdate();
		// ボタンで緊急停止
		if(!SaveData.instance.data.muteFlag)
			MainManager.bgm.Play();
		else
			MainManager.bgm.Stop();
	}

	/// <summary>
	/// The check sprite shows while muteFlag is false, that is, while sound is on.
	/// </summary>
	void MuteButtonSpriteUpdate()
	{
		if(!SaveData.instance.data.muteFlag)
		{
			if(!SoundCheckSprite.gameObject.activeSelf)
				SoundCheckSprite.gameObject.SetActive(true);
		}
		else
		{
			if(SoundCheckSprite.gameObject.activeSelf)
				SoundCheckSprite.gameObject.SetActive(false);
		}
	}

	void InitNotification()
	{
		NotificationSpriteUpdate();
	}
	
	void ToggleNotification()
	{
		SaveData.instance.data.notificationFlag = !SaveData.instance.data.notificationFlag;
		NotificationSpriteUpdate();
	}
	
	/// <summary>
	/// Same rule as mute: the check shows while notificationFlag is false.
	/// </summary>
	void NotificationSpriteUpdate()
	{
		if(!SaveData.instance.data.notificationFlag)
		{
			if(!NotificationCheckSprite.gameObject.activeSelf)
				NotificationCheckSprite.gameObject.SetActive(true);
		}
		else
		{
			if(NotificationCheckSprite.gameObject.activeSelf)
				NotificationCheckSprite.gameObject.SetActive(false);
		}
	}

	void InitWindow()
	{
		window.openFlag = false;

		// 英語
		notificationLabel.spriteName = Global.country != "JP" ? "tx_setting_3" : "tx_setting_5";
		soundLabel.spriteName = Global.country != "JP" ? "tx_setting_2" : "tx_setting_4";
	}
	
	void Open()
	{
		window.openFlag = true;
	}

	void Close()
	{
		window.openFlag = false;
	}
}
