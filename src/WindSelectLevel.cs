/*
 * Shows the wind-mode level select, with bottle and score-booster counts, three difficulty buttons
 * and a link to the upgrade shop. Start caches the unlock flags and counters from PlayerPrefs and
 * records 2 as LastSelectLevel, which the upgrade screen's Escape handler reads to return here. In
 * OnGUI, a locked difficulty button spends bottles to unlock it. An unlocked one resets the run's
 * PlayerPrefs, uses up a score booster if any remain, and loads that difficulty's scene.
 */
using UnityEngine;

public class WindSelectLevel : MonoBehaviour
{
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
	/// <summary>
	/// Set to 3.54 times the button height, so every button keeps the same width-to-height ratio.
	/// </summary>
	private float buttonWidth;

	/// <summary>
	/// A value of 1 means unlocked; a key that was never set reads as 0, so a new save starts
	/// locked.
	/// </summary>
	private int windMediumUnlocked;
	private int windHardUnlocked;

	private int totalBottles;
	private int isScoreBoosted;
	private int remainingScoreBooster;
	private int lastSelectlevel;

	void Start ()
	{
		windMediumUnlocked = PlayerPrefs.GetInt("WindMediumUnlocked");
		windHardUnlocked = PlayerPrefs.GetInt("WindHardUnlocked");

		// Integer division again: a 1920-pixel screen gives 160, so buttonWidth becomes 566.4.
		buttonHeight = Screen.height / 12;
		buttonWidth = buttonHeight * 3.54f;

		totalBottles = PlayerPrefs.GetInt("TotalBottles");
		// A save with no stored count starts with three boosters.
		remainingScoreBooster = PlayerPrefs.GetInt("RemainingScoreBooster", 3);
		
		lastSelectlevel = 2;

		// Stored right away so the upgrade screen's Escape handler finds its way back here.
		PlayerPrefs.SetInt("LastSelectLevel", lastSelectlevel);
	}

	void Update ()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			// Escape goes to the Startup scene, not to another select screen.
			Application.LoadLevel("Startup");
		}
	}
	
	void OnGUI ()
	{
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), background);
		GUI.Label (new Rect (Screen.width / 2 - 30, 30, 64, 32), "WIND", headingStyle);

		// The group's x centers a column that is buttonWidth wide, so everything drawn at x 0
		// inside it lines up with the buttons.
		GUI.BeginGroup (new Rect (Screen.width / 2 - buttonWidth / 2, Screen.height/5.5f, Screen.width, Screen.height - Screen.height/5.5f));

		//Coin displayed on top
		GUI.DrawTexture (new Rect (0, 0, 32, 32), coin);
		GUI.Label (new Rect (80, 0, 64, 32), string.Empty + totalBottles, coinStyle);
		
		//Booster
		GUI.DrawTexture (new Rect (0, 40, 32, 32), scoreBoosterImage);
		GUI.Label (new Rect (80, 40, 64, 32), string.Empty + remainingScoreBooster, coinStyle);
		
		GUI.Label(new Rect(0, 80, buttonWidth, 40), "Stage : 1", textStyle);
		GUI.Label(new Rect(0, 120, buttonWidth, 40), "Target : 50", textStyle);
		
		// All three difficulties reset the run the same way: score 0, level 1, target 50, a 60
		// time limit and three flags cleared. This matches the "Stage : 1" and "Target : 50"
		// labels.
		if (GUI.Button(new Rect(0, 1*buttonHeight + 120, buttonWidth, buttonHeight), string.Empty, easyStyle)) {
			PlayerPrefs.SetInt("Score", 0);
			PlayerPrefs.SetInt("Level", 1);
			PlayerPrefs.SetInt("LevelEndScore", 0);
			PlayerPrefs.SetInt("Target", 50);
			PlayerPrefs.SetInt("TimeLimit", 60);
			PlayerPrefs.SetInt("isBomb", 0);
			PlayerPrefs.SetInt("isShield", 0);
			PlayerPrefs.SetInt("isBonus", 0);
			
			// A booster is spent automatically whenever any remain, and IsScoreBoosted tells the
			// loaded scene about it. With the default of 3, the first three plays are boosted.
			if(remainingScoreBooster > 0)			{
				remainingScoreBooster = remainingScoreBooster - 1;
				PlayerPrefs.SetInt("RemainingScoreBooster", remainingScoreBooster);
				
				isScoreBoosted = 1;
				PlayerPrefs.SetInt("IsScoreBoosted", isScoreBoosted);
				
				Application.LoadLevel("WindEasy");
			}
			else
			{
				isScoreBoosted = 0;
				PlayerPrefs.SetInt("IsScoreBoosted", isScoreBoosted);
				
				Application.LoadLevel("WindEasy");
			}
		}
		
		if(windMediumUnlocked != 1)
		{
			// Rows are spaced buttonHeight + 15 apart, leaving a 15-pixel gap. A click on a locked
			// button only pays and sets the flag; the next pass draws the play button, and no
			// scene loads.
			if (GUI.Button(new Rect(0, 2*buttonHeight + 135, buttonWidth, buttonHeight), string.Empty, mediumLockedStyle)) {
				// This check uses >=, unlike the shop, so exactly 15000 bottles is enough and
				// leaves 0.
				if(totalBottles >= 15000)
				{
					totalBottles = totalBottles - 15000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
					
					windMediumUnlocked = 1;
					PlayerPrefs.SetInt("WindMediumUnlocked", windMediumUnlocked);
				}
			}
		}
		else
		{
			if (GUI.Button(new Rect(0, 2*buttonHeight + 135, buttonWidth, buttonHeight), string.Empty, mediumStyle)) {
				PlayerPrefs.SetInt("Score", 0);
				PlayerPrefs.SetInt("Level", 1);
				PlayerPrefs.SetInt("LevelEndScore", 0);
				PlayerPrefs.SetInt("Target", 50);
				PlayerPrefs.SetInt("TimeLimit", 60);
				PlayerPrefs.SetInt("isBomb", 0);
				PlayerPrefs.SetInt("isShield", 0);
				PlayerPrefs.SetInt("isBonus", 0);
				
				if(remainingScoreBooster > 0)				{
					remainingScoreBooster = remainingScoreBooster - 1;
					PlayerPrefs.SetInt("RemainingScoreBooster", remainingScoreBooster);
					
					isScoreBoosted = 1;
					PlayerPrefs.SetInt("IsScoreBoosted", isScoreBoosted);
					
					Application.LoadLevel("WindMedium");
				}
				else
				{
					isScoreBoosted = 0;
					PlayerPrefs.SetInt("IsScoreBoosted", isScoreBoosted);
					
					Application.LoadLevel("WindMedium");
				}
			}
		}
		
		if(windHardUnlocked != 1)
		{
			if (GUI.Button(new Rect(0, 3*buttonHeight + 150, buttonWidth, buttonHeight), string.Empty, hardLockedStyle)) {
				// Hard costs 25000 under the same rule; the two unlocks are independent, so hard
				// can be bought before medium.
				if(totalBottles >= 25000)
				{
					totalBottles = totalBottles - 25000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
					
					windHardUnlocked = 1;
					PlayerPrefs.SetInt("WindHardUnlocked", windHardUnlocked);
				}
			}
		}
		else
		{
			if (GUI.Button(new Rect(0, 3*buttonHeight + 150, buttonWidth, buttonHeight), string.Empty, hardStyle)) {
				PlayerPrefs.SetInt("Score", 0);
				PlayerPrefs.SetInt("Level", 1);
				PlayerPrefs.SetInt("LevelEndScore", 0);
				PlayerPrefs.SetInt("Target", 50);
				PlayerPrefs.SetInt("TimeLimit", 60);
				PlayerPrefs.SetInt("isBomb", 0);
				PlayerPrefs.SetInt("isShield", 0);
				PlayerPrefs.SetInt("isBonus", 0);
				
				if(remainingScoreBooster > 0)				{
					remainingScoreBooster = remainingScoreBooster - 1;
					PlayerPrefs.SetInt("RemainingScoreBooster", remainingScoreBooster);
					
					isScoreBoosted = 1;
					PlayerPrefs.SetInt("IsScoreBoosted", isScoreBoosted);
					
					Application.LoadLevel("WindHard");
				}
				else
				{
					isScoreBoosted = 0;
					PlayerPrefs.SetInt("IsScoreBoosted", isScoreBoosted);
					
					Application.LoadLevel("WindHard");
				}
			}
		}
		
		//Adding upgrades button on canvas
		if (GUI.Button (new Rect (0, 4 * buttonHeight + 165, buttonWidth, buttonHeight), string.Empty, upgradesStyle)) {
			// Opening the shop from here relies on LastSelectLevel being 2, set in Start, so that
			// Escape there comes back to this screen.
			Application.LoadLevel("Upgrades");
		}
		
		GUI.EndGroup ();
	}

}
