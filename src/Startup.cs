/*
 * Draws the main menu. Start caches the bottle total, high score, level, level-end score, target
 * and the Wind unlock flag. OnGUI draws the Classic, Wind and Quit buttons. Classic and an
 * unlocked Wind reset the per-run keys and load their select scenes, while a locked Wind costs
 * 10000 bottles to unlock. Quit writes the cached values back and asks the application to exit.
 */
using UnityEngine;

public class Startup : MonoBehaviour {
	
	public GUIStyle quitStyle;
	public GUIStyle continueStyle;
	public GUIStyle classicStyle;
	public GUIStyle windStyle;
	public GUIStyle coinStyle;
	public GUIStyle windLockedStyle;
	
	public Texture2D background;
	public Texture2D coin;
	
	public int shieldLevel;
	public int bombLevel;
	public int bonusLevelInterval;
	
	public AudioClip ButtonSound;
	
	private int windUnlocked;
	private int level;
	private int target;
	private int levelEndScore;
	private int highScore;
	private float buttonHeight;
	private float buttonWidth;
	private int totalBottles;
	
	void Start()
	{
		totalBottles = PlayerPrefs.GetInt("TotalBottles");
		highScore = PlayerPrefs.GetInt("HighScore");	
		buttonHeight = Screen.height / 12;
		buttonWidth = buttonHeight * 3.54f; 	
		level = PlayerPrefs.GetInt("Level", 1);
		levelEndScore = PlayerPrefs.GetInt("LevelEndScore", 0);
		target = PlayerPrefs.GetInt("Target", 0);
		windUnlocked = PlayerPrefs.GetInt("WindUnlocked");
	}
	
		void Update()
	{
		
	}
	
	void OnGUI()
	{
		GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), background );
		// The group is placed half a button width left of centre, and every button inside is
		// positioned relative to it.
		GUI.BeginGroup( new Rect (Screen.width/2 - buttonWidth/2, Screen.height/5.5f + 20, Screen.width, Screen.height) );
		GUI.DrawTexture( new Rect(32,0,32,32), coin );	
		GUI.Label(new Rect(112,0,64,32),""+PlayerPrefs.GetInt("TotalBottles"), coinStyle);
		
		if(GUI.Button(new Rect (0, buttonHeight,buttonWidth , buttonHeight),"",classicStyle ))
		{
			// This is the same run reset used on the Classic select screen, done here before that
			// screen even opens.
			PlayerPrefs.SetInt("Score", 0);
			PlayerPrefs.SetInt("Level",1);
			PlayerPrefs.SetInt("LevelEndScore",0);
			PlayerPrefs.SetInt("Target", 50);
			PlayerPrefs.SetInt("TimeLimit", 60);
			PlayerPrefs.SetInt("isBomb", 0);
			PlayerPrefs.SetInt("isShield", 0);
			PlayerPrefs.SetInt("isBonus", 0);
				
			GetComponent<AudioSource>().PlayOneShot(ButtonSound);
			PlayerPrefs.SetInt("TotalBottles", totalBottles);
			Application.LoadLevel("ClassicSelectLevel");
		}
		
		if(windUnlocked != 1)
		{
			// The sound plays on every click of the locked button, whether or not the unlock
			// succeeds.
			if(GUI.Button(new Rect (0, 2 * buttonHeight + 15, buttonWidth , buttonHeight),"", windLockedStyle))
				{
				GetComponent<AudioSource>().PlayOneShot(ButtonSound);
				
					// With 12000 bottles a click saves 2000, and the next OnGUI call draws the
					// playable windStyle button. Below 10000 the click does nothing.
					if(totalBottles >= 10000)
					{	
						totalBottles -=10000;
						PlayerPrefs.SetInt("TotalBottles", totalBottles);
						windUnlocked = 1;
						PlayerPrefs.SetInt("WindUnlocked", windUnlocked);
					}
				}
		}
		else if(GUI.Button(new Rect (0, 2 * buttonHeight + 15, buttonWidth , buttonHeight),"", windStyle))
		{
			PlayerPrefs.SetInt("Score", 0);
			PlayerPrefs.SetInt("Level",1);
			PlayerPrefs.SetInt("LevelEndScore",0);
			PlayerPrefs.SetInt("Target", 50);
			PlayerPrefs.SetInt("TimeLimit", 60);
			PlayerPrefs.SetInt("isBomb", 0);
			PlayerPrefs.SetInt("isShield", 0);
			PlayerPrefs.SetInt("isBonus", 0);
			
			GetComponent<AudioSource>().PlayOneShot(ButtonSound);
			PlayerPrefs.SetInt("TotalBottles", totalBottles);
			Application.LoadLevel("WindSelectLevel");
		}
		
		if(GUI.Button(new Rect (0, 3 * buttonHeight + 30, buttonWidth , buttonHeight),"",quitStyle ))
		{
			GetComponent<AudioSource>().PlayOneShot(ButtonSound);			
			// These are the values cached in Start. Application.Quit has no effect inside the
			// Unity editor.
			PlayerPrefs.SetInt("Level", level);
			PlayerPrefs.SetInt("LevelEndScore", levelEndScore);
			PlayerPrefs.SetInt("HighScore", highScore);
			PlayerPrefs.SetInt("Target", target);
			PlayerPrefs.SetInt("TotalBottles", totalBottles);
			Application.Quit();
		}
		
		GUI.EndGroup();
	}
}
