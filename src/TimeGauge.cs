/*
 * Counts a remaining time down every frame unless stopped, keeps it between 0 and maxTime, and
 * shows it as the width of a gauge and as a percentage label. AddTime raises the time and shows a
 * "+N" label that Update fades out. OnEnable refills the time to maxTime, and Awake records the
 * gauge's full-width scale.
 */
using UnityEngine;

public class TimeGauge : MonoBehaviour 
{
	public GameObject timeLogoPrefab;		// 時間A の 時 の部分	金色の中身だけ入れといてください
	public GameObject timeGaugePrefab;		// 時間B 伸び縮みする部分
	public GameObject bgPrefab;				// 時間C 背景的な部分。
	public float maxTime = 100;				// 最大時間
	public float speed = 0.01f;				// 経過時間速度
	[HideInInspector]
	public float restTime;					// 残り時間
	public bool stop;						// 止める
	
	private Vector3 timeGaugeDefScl;
	
	public UILabel addTimeLabel;
	public UILabel restTimeLabel;
	public float labelFadeSpeed = 0.5f;
	// 加算テキスト
	private float addTimeLabelAlpha;
	private float addTime;
	
	private Vector3 gaugeScl;
	
	void Awake()
	{
		timeGaugeDefScl = timeGaugePrefab.transform.localScale;
	}
	
	void OnEnable()
	{
		restTime = maxTime;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Update()
	{
		// 経過時間
		if (! stop) {
			// Drops speed units per second; with the default 0.01 a maxTime of 100 would take
			// 10000 seconds to empty.
			restTime -= speed * Time.smoothDeltaTime;

		}
		if(restTime < 0){
			restTime = 0;
		}
		if(restTime > maxTime){
			restTime = maxTime;	
		}
		
		// The "+N" label fades by labelFadeSpeed per second; once transparent its text and the
		// stored amount are cleared.
		if(addTimeLabelAlpha > 0){
			addTimeLabelAlpha -= labelFadeSpeed * Time.deltaTime;
			if(addTimeLabel != null) addTimeLabel.color = new Color(1, 1, 1, addTimeLabelAlpha);
		}else{
			addTimeLabelAlpha = 0;
			if(addTimeLabel != null) addTimeLabel.text = string.Empty;
			addTime = 0;
		}
		
		gaugeScl = timeGaugePrefab.transform.localScale;
		// The 0.01 keeps the target width above zero even when no time remains.
		float goal = timeGaugeDefScl.x * (restTime + 0.01f) / maxTime;
		
		// The gauge eases 10% toward its target once per sixtieth of a second of frame time, so
		// its speed depends little on frame rate; a 0.033 s frame runs the step twice.
		for(int i = 0; i < Time.smoothDeltaTime * 60f; ++i){
			gaugeScl.x += (goal - gaugeScl.x) * 0.1f;
		}
		
		timeGaugePrefab.transform.localScale = gaugeScl;
		restTimeLabel.text = string.Empty + (int)(100 * restTime / maxTime) + "%";
	}
	
	public void AddTime(float time)
	{
		// Amounts below 1 are ignored, so no "+0" label appears.
		if(time >= 1){
			addTime = time;
			restTime += time;
			
			if(addTimeLabel != null)
			{
				addTimeLabel.text = "+" + ((int)addTime).ToString();
				addTimeLabel.color = new Color(1, 1, 1, addTimeLabelAlpha);
			}
			
			// The label is drawn with the old alpha above; full opacity takes effect in the next
			// Update, which then starts the fade.
			addTimeLabelAlpha = 1;
		}
	}
}
