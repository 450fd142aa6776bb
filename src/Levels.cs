/*
 * Shows the result after a stage. Start reads score, level and the LastLoadedLevel code, then
 * computes the target and bomb level for that difficulty. It decides whether the stage was
 * cleared, and on a clear it saves the level-end and high scores, advances the level and
 * recomputes the target for the next stage. It then raises the shield, bomb and bonus flags in
 * PlayerPrefs. OnGUI shows either the clear panel, with the next-stage, restart and exit buttons,
 * or the failed panel with restart only.
 */
using UnityEngine;

public class Levels : MonoBehaviour {
	
	public Texture2D background;
	public GUIStyle textStyle;
	
	public Texture2D coin;
	public GUIStyle coinStyle;
	
	public GUIStyle restartStyle;
	public GUIStyle nextStyle;
	public GUIStyle exitStyle;
	public GUIStyle freeAppsStyle;
	
	private int shieldLevel = 2;
	private int bombLevel;
	private int bonusLevelInterval = 4;
	
	private int level;
	private int score;
	private bool clear;
	private int totalBottles;
	private int highScore;
	private float buttonHeight;
	private float buttonWidth;
	private int target;
	private int incFactor = 20;
	private float fScore;
	private int iScore;
	private int lastLoaded;
	private int adShownInThisLevel;
	

	
	void Start()
	{
		totalBottles = PlayerPrefs.GetInt("TotalBottles");
		score = PlayerPrefs.GetInt("Score", 0);
		level = PlayerPrefs.GetInt("Level", 1);
		lastLoaded = PlayerPrefs.GetInt("LastLoadedLevel");
		
		adShownInThisLevel = 0;
		PlayerPrefs.SetInt("AdShownInThisLevel", adShownInThisLevel);
		
		// If lastLoaded is outside 1 to 6, none of the formulas below apply. The target stays 50
		// at level 1 and the field default 0 otherwise, and bombLevel stays 0.
		if(level == 1)
		{
			target = 50;
		}
		
		if(lastLoaded == 1 || lastLoaded == 4)
		{	
			// The matching formula overrides the level-1 value: Easy at level 1 gives
			// 1*(50+20)=70, and at level 2 gives 2*(50+40)=180.
			target = level * (50 + (level * incFactor));
			bombLevel = 4;
		}
		if(lastLoaded == 2 || lastLoaded == 5)
		{	
			// Medium at level 2 gives 2*(50+2*20*2.5)=2*150=300, and at level 3 gives
			// 3*(50+150)=600.
			target = (int)(level * (50 + (level * incFactor *2.5f)));
			bombLevel = 3;
		}
		if(lastLoaded == 3 || lastLoaded == 6)
		{	
			// Hard at level 2 gives 2*(50+2*60)=340.
			target = level * (50 + (level *incFactor * 3));
			bombLevel = 2;
		}
		
		// The score must be strictly above the target. Every bonus level (a multiple of
		// bonusLevelInterval, 4) counts as cleared whatever the score.
		if(score > target || (level % bonusLevelInterval) == 0 )	// target achieved
		{
			clear = true;
			PlayerPrefs.SetInt("LevelEndScore", score);
			highScore = PlayerPrefs.GetInt("HighScore");	
			if(score > highScore)
			{
				PlayerPrefs.SetInt("HighScore", score);
			}
			// From here level names the upcoming stage, which is why the clear panel prints level
			// - 1. For example, clearing Easy level 2 moves to level 3 with target 3*(50+60)=330.
			level++;
			
			if(lastLoaded == 1 || lastLoaded == 4)
			{	
				target = level * (50 + (level * incFactor));
			}
			if(lastLoaded == 2 || lastLoaded == 5)
			{	
				target = (int)(level * (50 + (level *incFactor*2.5f)));
			}
			if(lastLoaded == 3 || lastLoaded == 6)
			{	
				target = level * (50 + (level * incFactor * 3));
			}
			
				
		}
		
		// On a clear these checks use the advanced level; on a failure they use the stage just
		// played. This code only ever sets the flags to 1, while the select and startup screens
		// reset them to 0.
		if(level >= shieldLevel)
		{
			PlayerPrefs.SetInt("isShield", 1);
		}
		
		if(level >= bombLevel)
		{
			PlayerPrefs.SetInt("isBomb", 1);
		}
		
		// With an interval of 4, the upcoming levels 4, 8, 12 and so on set isBonus.
		if(level % bonusLevelInterval == 0)
		{
			PlayerPrefs.SetInt("isBonus", 1);
		}
		
		highScore = PlayerPrefs.GetInt("HighScore");	
		
		buttonHeight = Screen.height / 12;
		buttonWidth = buttonHeight * 3.54f; 	
	}
	
	void OnGUI()
	{
		GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), background );
		GUI.DrawTexture( new Rect(Screen.width/2 - 60,30,32,32), coin );	
		GUI.Label(new Rect(Screen.width/2 +20,30,64,32),""+PlayerPrefs.GetInt("TotalBottles"), coinStyle);
		GUI.BeginGroup( new Rect (Screen.width/2 - buttonWidth, Screen.height/5.5f, buttonWidth*2, Screen.height - Screen.height/5.5f) );
		
		if(clear)
		{
			GUI.Label( new Rect(0,3,buttonWidth * 2 ,40), "Stage "+(level - 1).ToString()+ " Clear", textStyle );
			
			// Count-up effect: fScore starts at 0 and rises by 3 per OnGUI call, clamped to the
			// score. A score of 10 shows 3, 6, 9, then 10. OnGUI can run several times per frame,
			// so the pace is per call.
			if(fScore < score)
			{
				fScore = fScore + 3f;
				if(fScore > score)
				{
					fScore = score;
				}
				iScore = Mathf.FloorToInt(fScore);
				
			}
			GUI.Label( new Rect(0,43,buttonWidth * 2 ,40), "Your Score : "+ iScore.ToString(), textStyle );	
			GUI.Label( new Rect(0,83,buttonWidth * 2 ,40), "High Score : "+ PlayerPrefs.GetInt("HighScore").ToString(), textStyle );
					
			// A bonus stage shows this label in place of a numeric target.
			if(level > 0 && level % bonusLevelInterval == 0)
			{
				GUI.Label( new Rect(0,123,buttonWidth * 2 ,40), "Bonus Stage", textStyle );
			}
			else
			{
				GUI.Label( new Rect(0,123,buttonWidth * 2 ,40), "Next Target : "+ target.ToString(), textStyle );
			}
			
			if(GUI.Button(new Rect (buttonWidth/2 , 170,buttonWidth , buttonHeight),"",nextStyle ))
			{
				// The advanced level and its target are saved before the scene for lastLoaded
				// loads. Codes 1 to 3 go to Classic and 4 to 6 go to Wind, and any other code
				// loads nothing.
				PlayerPrefs.SetInt("Level",level);
				PlayerPrefs.SetInt("Target", target);
				
				if(lastLoaded == 1)
				{
					Application.LoadLevel("ClassicEasy");
				}
				if(lastLoaded == 2)
				{
					Application.LoadLevel("ClassicMedium");
				}
				if(lastLoaded == 3)
				{
					Application.LoadLevel("ClassicHard");
				}
				if(lastLoaded == 4)
				{
					Application.LoadLevel("WindEasy");
				}
				if(lastLoaded == 5)
				{
					Application.LoadLevel("WindMedium");
				}
				if(lastLoaded == 6)
				{
					Application.LoadLevel("WindHard");
				}
			}
			
			if(GUI.Button(new Rect (buttonWidth/2 , 2 * buttonHeight + 210, buttonWidth , buttonHeight),"", restartStyle ))
			{
				// This saves the bottle total read in Start. Level and Target are left as stored.
				PlayerPrefs.SetInt("TotalBottles", totalBottles);
				
				Application.LoadLevel("Startup");
				PlayerPrefs.SetInt("HighScore", highScore);
			}
			
			if(GUI.Button(new Rect (buttonWidth/2, 3 * buttonHeight + 230, buttonWidth , buttonHeight),"", exitStyle))
			{
				PlayerPrefs.SetInt("TotalBottles", totalBottles);
				// This writes back the stored level of the stage just played, not the advanced
				// local value.
				PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level", 1));
				PlayerPrefs.SetInt("LevelEndScore", score);
				PlayerPrefs.SetInt("HighScore", highScore);
				PlayerPrefs.SetInt("Target", target);
				
				Application.LoadLevel("Startup");
			}
		}
		
		else
		{
			// Failure leaves level, LevelEndScore and HighScore unchanged in storage.
			GUI.Label( new Rect(0,3,buttonWidth * 2 ,40), "Stage Failed", textStyle );
			GUI.Label( new Rect(0,43,buttonWidth * 2 ,40), "Score : "+ score.ToString(), textStyle );
			
			if(GUI.Button(new Rect (buttonWidth/2 , buttonHeight + 110 , buttonWidth , buttonHeight),"", restartStyle ))
			{
				PlayerPrefs.SetInt("TotalBottles", totalBottles);
				PlayerPrefs.SetInt("HighScore", highScore);
				
				Application.LoadLevel("Startup");
			}
		}
		
		GUI.EndGroup();
	}
}
