/*
 * Runs a survival clock shown on a UILabel. The clock starts from the highest of 0, 4, 10 or 20
 * minutes that the saved best survival time has reached. Start collects unopened chapters, other
 * than the current level, whose time or kill limit the saved records fall short of. Update unlocks
 * these one at a time, in list order, once the clock and the kills reach the first chapter's
 * limits. The player's death stops the clock and Revive resumes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Timer : MonoBehaviour {
	
	public AudioClip hiScoreClip;
	[HideInInspector]
	public float timer;
	public string timeFormat = string.Empty;
	UILabel label;
	float startTime;
	public static Timer Instance;
	float playerDeadTime;
	public List<GameStateManager.Chapter> levels = new List<GameStateManager.Chapter>();
	public GameObject unlockedLevel;
	public UILabel unlockedLevelName;
	bool pass;
	float tweak;
	int hiScore;
	TweenColor color;
	TweenScale scale;
	[HideInInspector]
	public float speed = 1;
	
	Sound sound;
	
	
	public GameStateManager.Chapter levelToOpen;
	void OnEnable () {
		Instance = this;
	}
	
	void Start () {
	
		label = GetComponent<UILabel>();
		startTime = Time.time;
		color = GetComponent<TweenColor>();
		scale = GetComponent<TweenScale>();
		hiScore = int.Parse(GameStateManager.userinfo["survivalTime"]);
		sound = GetComponent<Sound>();
		
		// Example: a saved best of 700 seconds falls in 600–1199, so the clock starts at 600.
		if(hiScore >= 4 * 60 && hiScore < 10 * 60){
		    timer = 4 * 60;
		}else if(hiScore >= 10 * 60 && hiScore < 20 * 60){
		    timer = 10 * 60;
		}else if(hiScore >= 20 * 60){
		    timer = 20 * 60;
		}else{
			timer = 0;
		}
		
		if(GameStateManager.limits.Count > 0){
			foreach (KeyValuePair<string, GameStateManager.Chapter> limit in GameStateManager.limits) {
				if(limit.Key != GameManager.Instance.levelName && !limit.Value.opened){
					// A chapter with a timeLimit of 5 is kept while the saved best is under 300
					// seconds.
					if(limit.Value.timeLimit * 60 > hiScore || limit.Value.defeatLimit > int.Parse(GameStateManager.userinfo["kills"])){
						levels.Add(limit.Value);
					}
				}
			}
			if(levels.Count > 0){
				levelToOpen = levels[0];
			}else{
				levelToOpen = null;
			}
		}
	}
	
	public void Revive(){
		startTime = Time.time - playerDeadTime;
		tweak = 0;
		enabled = true;
	}
	
	/// <summary>
	/// Runs the clock six times as fast and grows the label and turns it red; SpeedDown undoes
	/// both.
	/// </summary>
	public void SpeedUp(float speedUp){
		speed = 6f;
		
		TweenScale.Begin(scale.gameObject, 1f, new Vector3(100,100,1));
		TweenColor.Begin(color.gameObject, 1f, Color.red);
	}
	
	public void SpeedDown(){
		
		TweenScale.Begin(scale.gameObject, 1f, new Vector3(70,70,1));
		TweenColor.Begin(color.gameObject, 1f, Color.white);
		speed = 1f;
	}
	
	void Update () {
		
		if(enabled){
			if(GameManager.Instance.playerDead){
				// Update still adds this frame's time before the next frame stops it.
				playerDeadTime = timer;
				enabled = false;
			}
			timer += Time.deltaTime * speed;
			 
			// pass limits the high-score cue to one per run, and a hiScore of 0 gives no cue.
			if(!pass && hiScore > 0 && timer > hiScore){
				pass = true;
				sound.PlaySound(hiScoreClip);
				StartCoroutine("ScaleMe");
			}
			
			label.text = Custom.Time2String(timer);
	
			// Kills from this run are added to the saved kills before they are compared with
			// defeatLimit.
			if(levelToOpen != null && levels.Count > 0 && timer >= levelToOpen.timeLimit * 60 && GameManager.Instance.enemyDead + int.Parse(GameStateManager.userinfo["kills"]) >= levelToOpen.defeatLimit){
				unlockedLevelName.text = levelToOpen.level.ToUpper();
				StartCoroutine("TweenUnlock");
				sound.PlaySound(hiScoreClip);
				levels.Remove(levelToOpen);
				
				if(levels.Count > 0){
					levelToOpen = levels[0];
				}else{
					levels.Clear();
					levelToOpen = null;
				}
			}
		}
	}
	
	IEnumerator TweenUnlock(){
		try{
		TweenAlpha.Begin(unlockedLevel, 0.6f, 1);
		}catch{}
		// The unlock banner stays visible for about five seconds before it fades out.
		yield return new WaitForSeconds(5f);
		try{
		TweenAlpha.Begin(unlockedLevel, 0.6f, 0);
		}catch{}
		
	}
	
	IEnumerator ScaleMe(){
		TweenScale.Begin(scale.gameObject, 1f, new Vector3(100,100,1));
		TweenColor.Begin(color.gameObject, 1f, Color.red);
		yield return new WaitForSeconds(3f);
		TweenScale.Begin(scale.gameObject, 1f, new Vector3(70,70,1));
		TweenColor.Begin(color.gameObject, 1f, Color.white);
	}
}
