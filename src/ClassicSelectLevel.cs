/*
 * Runs the Classic stage-select screen. Start caches the unlock flags, bottle total and
 * score-booster count, and stores 1 as LastSelectLevel. Each OnGUI call draws the balances and
 * three difficulty buttons. An unlocked difficulty resets the per-run PlayerPrefs keys, spends one
 * booster if any remain, and loads its scene. A locked one spends bottles to unlock itself when
 * the balance covers the price and otherwise does nothing. Escape returns to Startup.
 */
using UnityEngine;

public class ClassicSelectLevel : MonoBehaviour {
	
	public GUIStyle textStyle;
	public GUIStyle easyStyle;
	public GUIStyle mediumStyle;
	public GUIStyle hardStyle;
	public GUIStyle coinStyle;
	public GUIStyle headingStyle;
	public GUIStyle mediumLockedStyle;
	public GUIStyle hardLockedStyle;
	public GUIStyle upgradesStyle;
		
	public Texture2D background;
	public Texture2D coin;
	public Texture2D scoreBoosterImage;
	
	private float buttonHeight;
	private float buttonWidth;
	private int classicMediumUnlocked;
	private int classicHardUnlocked;
	private int totalBottles;
	private int isScoreBoosted;
	private int remainingScoreBooster;
	private int lastSelectlevel;
	
	void Start()
	{
		classicMediumUnlocked = PlayerPrefs.GetInt("ClassicMediumUnlocked");
		classicHardUnlocked = PlayerPrefs.GetInt("ClassicHardUnlocked");
		buttonHeight = Screen.height / 12;
		buttonWidth = buttonHeight * 3.54f;
		totalBottles = PlayerPrefs.GetInt("TotalBottles");
		// A player who has never stored this key starts with three boosters.
		remainingScoreBooster = PlayerPrefs.GetInt("RemainingScoreBooster", 3);
		
		// Every visit to this screen overwrites LastSelectLevel with 1.
		lastSelectlevel = 1;
		PlayerPrefs.SetInt("LastSelectLevel",lastSelectlevel);
	}
	
	void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel( "Startup" );
		}
		
	}	
	
	void OnGUI()
	{
		GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), background );
		GUI.Label(new Rect(Screen.width/2-30 , 30 ,64,32), "CLASSIC", headingStyle);
		GUI.BeginGroup( new Rect (Screen.width/2-buttonWidth/2, Screen.height/5.5f, Screen.width, Screen.height - Screen.height/5.5f) );
		
		GUI.DrawTexture( new Rect(0,0,32,32), coin );	
		GUI.Label(new Rect(80,0,64,32),""+totalBottles, coinStyle);
		
		GUI.DrawTexture(new Rect(0, 40, 32, 32),scoreBoosterImage );
		GUI.Label(new Rect(80, 40, 64, 32),""+remainingScoreBooster, coinStyle);
				
		GUI.Label( new Rect(0,80, buttonWidth,40),"Stage : 1", textStyle );
		GUI.Label( new Rect(0,120, buttonWidth,40),"Target : 50", textStyle );
				
		// Easy has no locked state, so this button is always playable.
		if(GUI.Button(new Rect (0, buttonHeight + 120, buttonWidth , buttonHeight),"", easyStyle))
		{
			// Run reset: score 0, level 1, level-end score 0, target 50, a 60-second limit, and
			// the bomb, shield and bonus flags off. Medium and Hard repeat the same block, so each
			// difficulty starts from identical stored state.
			PlayerPrefs.SetInt("Score", 0);
			PlayerPrefs.SetInt("Level",1);
			PlayerPrefs.SetInt("LevelEndScore",0);
			PlayerPrefs.SetInt("Target", 50);
			PlayerPrefs.SetInt("TimeLimit", 60);
			PlayerPrefs.SetInt("isBomb", 0);
			PlayerPrefs.SetInt("isShield", 0);
			PlayerPrefs.SetInt("isBonus", 0);
			
			// One booster is consumed per run start. With 3 stored, three starts run boosted and
			// the fourth stores IsScoreBoosted 0. The reduced count is saved before the scene
			// loads, so it carries over.
			if(remainingScoreBooster>0)
			{
				remainingScoreBooster--;
				PlayerPrefs.SetInt("RemainingScoreBooster", remainingScoreBooster);
				isScoreBoosted =1;
				PlayerPrefs.SetInt("IsScoreBoosted", isScoreBoosted);
				Application.LoadLevel("ClassicEasy");
			}
			else
			{
				isScoreBoosted =0;
				PlayerPrefs.SetInt("IsScoreBoosted", isScoreBoosted);
				Application.LoadLevel("ClassicEasy");
			}
			
		}
		// Any stored value other than 1, including the default 0, shows the locked style. Both
		// styles use the same rect, so the button does not move once it is unlocked.
		if(classicMediumUnlocked != 1)
		{
			if(GUI.Button(new Rect (0, 2 * buttonHeight + 135, buttonWidth , buttonHeight),"", mediumLockedStyle ))
			{
				// With 3000 bottles a click saves 500 and flips the flag, so the next OnGUI call
				// draws the playable mediumStyle button. With 2400 bottles the click changes
				// nothing.
				if(totalBottles >= 2500)
				{	
					totalBottles -=2500;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
					classicMediumUnlocked = 1;
					PlayerPrefs.SetInt("ClassicMediumUnlocked", classicMediumUnlocked);
				}
			}
		}
		else if(GUI.Button(new Rect (0, 2 * buttonHeight + 135, buttonWidth , buttonHeight),"", mediumStyle))
		{
			// Medium starts with the same target and time limit as Easy; only the loaded scene
			// differs.
			PlayerPrefs.SetInt("Score", 0);
			PlayerPrefs.SetInt("Level",1);
			PlayerPrefs.SetInt("LevelEndScore",0);
			PlayerPrefs.SetInt("Target", 50);
			PlayerPrefs.SetInt("TimeLimit", 60);
			PlayerPrefs.SetInt("isBomb", 0);
			PlayerPrefs.SetInt("isShield", 0);
			PlayerPrefs.SetInt("isBonus", 0);
			
			if(remainingScoreBooster>0)
			{
				remainingScoreBooster--;
				PlayerPrefs.SetInt("RemainingScoreBooster", remainingScoreBooster);
				isScoreBoosted =1;
				PlayerPrefs.SetInt("IsScoreBoosted", isScoreBoosted);
				Application.LoadLevel("ClassicMedium");
			}
			else
			{
				isScoreBoosted =0;
				PlayerPrefs.SetInt("IsScoreBoosted", isScoreBoosted);
				Application.LoadLevel("ClassicMedium");
			}		
		}
		
		if(classicHardUnlocked != 1)
		{
			if(GUI.Button(new Rect (0, 3 * buttonHeight + 150, buttonWidth , buttonHeight),"", hardLockedStyle))
			{
				// Hard follows the same pattern at 7500 bottles: 8000 leaves 500 saved, and
				// anything below 7500 leaves the button locked.
				if(totalBottles >= 7500)
				{	
					totalBottles -=7500;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
					classicHardUnlocked = 1;
					PlayerPrefs.SetInt("ClassicHardUnlocked", classicHardUnlocked);
				}
			}
		}
		else if(GUI.Button(new Rect (0, 3 * buttonHeight + 150, buttonWidth , buttonHeight),"", hardStyle))
		{
			PlayerPrefs.SetInt("Score", 0);
			PlayerPrefs.SetInt("Level",1);
			PlayerPrefs.SetInt("LevelEndScore",0);
			PlayerPrefs.SetInt("Target", 50);
			PlayerPrefs.SetInt("TimeLimit", 60);
			PlayerPrefs.SetInt("isBomb", 0);
			PlayerPrefs.SetInt("isShield", 0);
			PlayerPrefs.SetInt("isBonus", 0);
			
			if(remainingScoreBooster>0)
			{
				remainingScoreBooster--;
				PlayerPrefs.SetInt("RemainingScoreBooster", remainingScoreBooster);
				isScoreBoosted =1;
				PlayerPrefs.SetInt("IsScoreBoosted", isScoreBoosted);
				Application.LoadLevel("ClassicHard");
			}
			else
			{
				isScoreBoosted =0;
				PlayerPrefs.SetInt("IsScoreBoosted", isScoreBoosted);
				Application.LoadLevel("ClassicHard");
			}
		}
		
		// The upgrades button is always available and changes no stored keys before leaving.
		if(GUI.Button(new Rect (0, 4 * buttonHeight + 165, buttonWidth , buttonHeight),"", upgradesStyle))
		{	
			Application.LoadLevel("Upgrades");
		}
					
		GUI.EndGroup();
	}
}
