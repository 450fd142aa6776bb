/*
 * Shows the screen after a bomb hit. Start reads the bottle total, score and high score from
 * PlayerPrefs once, and OnGUI redraws every frame from those cached values. The displayed bottle
 * count is instead read live from PlayerPrefs on each call. Each of the two buttons writes the
 * cached bottle total and high score back before loading the Store or Startup scene. Escape goes
 * to Startup without writing anything.
 */
using UnityEngine;

public class BombHit : MonoBehaviour
{
	private int score;
	public Texture2D background;
	public Texture2D coin;
	public GUIStyle coinStyle;
	public GUIStyle textStyle;
	public int lastLevelScore;
	public GUIStyle removeBombStyle;
	public GUIStyle moreGamesStyle;
	public GUIStyle  newgameStyle;
	public int shieldLevel;
	public int bombLevel;
	public int bonusLevelInterval;
	public AudioClip buttonSound;
	
	private int highScore;
	private int totalBottles;
	private float buttonHeight;
	private float buttonWidth;
	private int adShownInThisLevel;
	
	void Start()
	{
		totalBottles = PlayerPrefs.GetInt("TotalBottles");
		lastLevelScore = PlayerPrefs.GetInt("LevelEndScore", 0);
		score = PlayerPrefs.GetInt("Score", 0);
		highScore = PlayerPrefs.GetInt("HighScore", 0);
		
		// Screen.height / 12 is integer division done before the float assignment, so a 1080-pixel
		// screen gives buttonHeight 90 and buttonWidth 318.6.
		buttonHeight = Screen.height / 12;
		buttonWidth = buttonHeight * 3.54f; 	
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
		GUI.DrawTexture( new Rect(Screen.width/2 - buttonWidth/2, Screen.height/5.5f,32,32), coin );	
		GUI.Label(new Rect(Screen.width/2 - buttonWidth/2 + 60, Screen.height/5.5f,64,32),""+PlayerPrefs.GetInt("TotalBottles"), coinStyle);
		// The group starts at the same left edge as the coin, half a button width left of centre,
		// so the labels and buttons line up beneath it.
		GUI.BeginGroup( new Rect (Screen.width/2 - buttonWidth/2, Screen.height/5.5f + 40, Screen.width, Screen.height - Screen.height/5.5f) );
		
		GUI.Label( new Rect(0, 3, buttonWidth , 40), "Boom !!!", textStyle );
		GUI.Label( new Rect(0, 43, buttonWidth , 40), "Score : "+ score.ToString(), textStyle );	
		
		if(GUI.Button(new Rect (0, 1 * buttonHeight +75 , buttonWidth, buttonHeight),"",removeBombStyle))
		{
			GetComponent<AudioSource>().PlayOneShot(buttonSound);
			// These are the values cached in Start, so both keys are set to what they held when
			// this scene loaded.
			PlayerPrefs.SetInt("TotalBottles", totalBottles);
			PlayerPrefs.SetInt("HighScore", highScore);
			Application.LoadLevel("Store");
		}	
		
		if(GUI.Button(new Rect (0, 2 * buttonHeight +90 , buttonWidth , buttonHeight),"", newgameStyle))
		{
			GetComponent<AudioSource>().PlayOneShot(buttonSound);
			PlayerPrefs.SetInt("TotalBottles", totalBottles);
			PlayerPrefs.SetInt("HighScore", highScore);
			Application.LoadLevel("Startup");
		}
		GUI.EndGroup();
	}
}
