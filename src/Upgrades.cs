/*
 * Shows the upgrade shop, where the player spends the saved bottle total on four upgrade tracks
 * with four paid tiers each. Start caches the counters from PlayerPrefs. OnGUI then draws one
 * button per track, choosing its style from the current tier. When a click comes with enough
 * bottles, it writes the new tier and the reduced total straight back to PlayerPrefs. Stone and
 * wind tiers are kept in fields, while the two probability tracks are read from PlayerPrefs on
 * every check, and Escape in Update returns to whichever level-select screen was last opened.
 */
using UnityEngine;

public class Upgrades : MonoBehaviour
{
	public GUIStyle stoneSpeed20Style;
	public GUIStyle stoneSpeed40Style;
	public GUIStyle stoneSpeed60Style;
	public GUIStyle stoneSpeed80Style;
	public GUIStyle stoneSpeed100Style;

	public GUIStyle windSpeed20Style;
	public GUIStyle windSpeed40Style;
	public GUIStyle windSpeed60Style;
	public GUIStyle windSpeed80Style;
	public GUIStyle windSpeed100Style;

	public GUIStyle booster20Style;
	public GUIStyle booster40Style;
	public GUIStyle booster60Style;
	public GUIStyle booster80Style;
	public GUIStyle booster100Style;

	public GUIStyle fiveHundred20Style;
	public GUIStyle fiveHundred40Style;
	public GUIStyle fiveHundred60Style;
	public GUIStyle fiveHundred80Style;
	public GUIStyle fiveHundred100Style;

	public Texture2D background;
	public Texture2D coin;

	public GUIStyle headingStyle;
	public GUIStyle coinStyle;

	/// <summary>
	/// Row spacing unit for the four upgrade rows: one twelfth of the screen height, set once in
	/// Start.
	/// </summary>
	private float buttonHeight;

	private int stoneSpeed;
	private int windMaxSpeed;
	/// <summary>
	/// Cached copy of "TotalBottles"; every purchase updates the field and the saved key together,
	/// so the displayed count matches what is stored.
	/// </summary>
	private int totalBottles;
	private float windMultiplier;

	void Start ()
	{
		// Screen.height / 12 is integer division done before the float conversion, so an 800-pixel
		// screen gives 66, not 66.67.
		buttonHeight = Screen.height / 12;

		// These defaults put a fresh save on the first tier of each track: stone speed 50, wind
		// max speed 5, multiplier 5. TotalBottles defaults to 0, so nothing can be bought yet.
		stoneSpeed = PlayerPrefs.GetInt ("StoneSpeed", 50);
		windMaxSpeed = PlayerPrefs.GetInt ("WindMaxSpeed", 5);
		windMultiplier = PlayerPrefs.GetInt ("WindMultiplier", 5);
		totalBottles = PlayerPrefs.GetInt ("TotalBottles");
	}

	void Update ()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			// The select screens write LastSelectLevel in their Start; WindSelectLevel stores 2,
			// and any value other than 1 leads back there.
			if(PlayerPrefs.GetInt("LastSelectLevel") == 1)
			{
				Application.LoadLevel("ClassicSelectLevel");
			}
			else
			{
				Application.LoadLevel("WindSelectLevel");
			}
		}
	}
	
	void OnGUI ()
	{
		// The background is drawn first so every later control layers on top of it.
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), background);
		GUI.Label (new Rect (Screen.width / 2 - 30, 30, 64, 32), "UPGRADES", headingStyle);
		
		GUI.DrawTexture (new Rect (Screen.width / 2 - 64, Screen.height / 5.5f - 15, 32, 32), coin);
		GUI.Label (new Rect (Screen.width / 2, Screen.height / 5.5f - 15, 64, 32), string.Empty + totalBottles, coinStyle);

		// Button rects inside this group are relative to it: x 0 sits 10 pixels from the left
		// edge, and a width of Screen.width - 20 fills the group.
		GUI.BeginGroup (new Rect (10, Screen.height / 5.5f + 20, Screen.width - 20, Screen.height - Screen.height / 5.5f));

		//Adding stone speed upgrades
		if (stoneSpeed == 50)
		{
			// Stone speed steps 50, 75, 100, 125, 150. Each button is a quarter as tall as it is
			// wide, so a 1080-wide screen gives (1080 - 20) / 4 = 265 after integer division; with
			// buttonHeight 160, this row sits at y 115 in the group.
			if(GUI.Button(new Rect(0, 1 * buttonHeight - 45, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, stoneSpeed20Style))
			{
				// The total must be strictly greater than the price, so exactly 1000 bottles is
				// refused. A refused click charges nothing and shows nothing.
				if(totalBottles > 1000)
				{
					stoneSpeed = 75;
					PlayerPrefs.SetInt("StoneSpeed", stoneSpeed);

					totalBottles = totalBottles - 1000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
					
					// Each stone tier also sets the wind multiplier, climbing 8, 12, 16, 20 across
					// the four purchases.
					windMultiplier = 8f;
					PlayerPrefs.SetFloat("WindMultiplier", windMultiplier);
				}
			}
		}
		// These are plain ifs, not else-ifs. After the block above raises the value to 75, this
		// block runs in the same pass and draws the next tier's button in the same rect.
		if (stoneSpeed == 75)
		{
			if(GUI.Button(new Rect(0, 1 * buttonHeight - 45, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, stoneSpeed40Style))
			{
				// Prices climb 1000, 5000, 20000, 45000, and all four tracks use this same ladder.
				if(totalBottles > 5000)
				{
					stoneSpeed = 100;
					PlayerPrefs.SetInt("StoneSpeed", stoneSpeed);

					totalBottles = totalBottles - 5000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
					
					windMultiplier = 12f;
					PlayerPrefs.SetFloat("WindMultiplier", windMultiplier);
				}
			}
		}
		if (stoneSpeed == 100)
		{
			if(GUI.Button(new Rect(0, 1 * buttonHeight - 45, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, stoneSpeed60Style))
			{
				if(totalBottles > 20000)
				{
					stoneSpeed = 125;
					PlayerPrefs.SetInt("StoneSpeed", stoneSpeed);

					totalBottles = totalBottles - 20000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
					
					windMultiplier = 16f;
					PlayerPrefs.SetFloat("WindMultiplier", windMultiplier);
				}
			}
		}
		if (stoneSpeed == 125)
		{
			if(GUI.Button(new Rect(0, 1 * buttonHeight - 45, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, stoneSpeed80Style))
			{
				if(totalBottles > 45000)
				{
					stoneSpeed = 150;
					PlayerPrefs.SetInt("StoneSpeed", stoneSpeed);

					totalBottles = totalBottles - 45000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
					
					windMultiplier = 20f;
					PlayerPrefs.SetFloat("WindMultiplier", windMultiplier);
				}
			}
		}
		if (stoneSpeed == 150)
		{
			// At 150 only the top-tier style is drawn, and a click changes nothing.
			if(GUI.Button(new Rect(0, 1 * buttonHeight - 45, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, stoneSpeed100Style))
			{
				
			}
		}

		//Adding wind speed upgrades
		if (windMaxSpeed == 5)
		{
			// Each row sits buttonHeight + 65 below the one before it. Wind max speed counts down
			// from 5 to 1, one step per purchase.
			if(GUI.Button(new Rect(0, 2*buttonHeight + 20, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, windSpeed20Style))
			{
				if(totalBottles > 1000)
				{
					windMaxSpeed = 4;
					PlayerPrefs.SetInt("WindMaxSpeed", windMaxSpeed);

					totalBottles = totalBottles - 1000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
				}
			}
		}
		if (windMaxSpeed == 4)
		{
			if(GUI.Button(new Rect(0, 2*buttonHeight + 20, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, windSpeed40Style))
			{
				if(totalBottles > 5000)
				{
					windMaxSpeed = 3;
					PlayerPrefs.SetInt("WindMaxSpeed", windMaxSpeed);

					totalBottles = totalBottles - 5000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
				}
			}
		}
		if (windMaxSpeed == 3)
		{
			if(GUI.Button(new Rect(0, 2*buttonHeight + 20, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, windSpeed60Style))
			{
				if(totalBottles > 20000)
				{
					windMaxSpeed = 2;
					PlayerPrefs.SetInt("WindMaxSpeed", windMaxSpeed);

					totalBottles = totalBottles - 20000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
				}
			}
		}
		if (windMaxSpeed == 2)
		{
			if(GUI.Button(new Rect(0, 2*buttonHeight + 20, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, windSpeed80Style))
			{
				if(totalBottles > 45000)
				{
					windMaxSpeed = 1;
					PlayerPrefs.SetInt("WindMaxSpeed", windMaxSpeed);

					totalBottles = totalBottles - 45000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
				}
			}
		}
		if (windMaxSpeed == 1)
		{
			if(GUI.Button(new Rect(0, 2*buttonHeight + 20, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, windSpeed100Style))
			{
				
			}
		}

		//Adding booster upgrades
		if((70 - PlayerPrefs.GetInt("FiftyProbability", 65)) == 5)
		{
			// The tier comes from the saved FiftyProbability as 70 minus the value. The default 65
			// gives 5, the first tier, and each purchase lowers the saved value by 5 (60, 55, 50,
			// 45), moving the difference up to 25. A saved value that is not one of these matches
			// no block, so this row draws no button.
			if(GUI.Button(new Rect(0, 3*buttonHeight + 85, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, booster20Style))
			{
				if(totalBottles > 1000)
				{
					PlayerPrefs.SetInt("FiftyProbability", 60);

					totalBottles = totalBottles - 1000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
				}
			}
		}
		if((70 - PlayerPrefs.GetInt("FiftyProbability", 65)) == 10)
		{
			if(GUI.Button(new Rect(0, 3*buttonHeight + 85, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, booster40Style))
			{
				if(totalBottles > 5000)
				{
					PlayerPrefs.SetInt("FiftyProbability", 55);

					totalBottles = totalBottles - 5000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
				}
			}
		}
		if((70 - PlayerPrefs.GetInt("FiftyProbability", 65)) == 15)
		{
			if(GUI.Button(new Rect(0, 3*buttonHeight + 85, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, booster60Style))
			{
				if(totalBottles > 20000)
				{
					PlayerPrefs.SetInt("FiftyProbability", 50);

					totalBottles = totalBottles - 20000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
				}
			}
		}
		if((70 - PlayerPrefs.GetInt("FiftyProbability", 65)) == 20)
		{
			if(GUI.Button(new Rect(0, 3*buttonHeight + 85, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, booster80Style))
			{
				if(totalBottles > 45000)
				{
					PlayerPrefs.SetInt("FiftyProbability", 45);

					totalBottles = totalBottles - 45000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
				}
			}
		}
		if((70 - PlayerPrefs.GetInt("FiftyProbability", 65)) == 25)
		{
			// A difference of 25 (saved value 45) is the top tier; the button only shows it.
			if(GUI.Button(new Rect(0, 3*buttonHeight + 85, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, booster100Style))
			{
				
			}
		}

		//Adding 500 bottle booster upgrades
		if((PlayerPrefs.GetInt("FiveHundredProbability", 75) - 70) == 5)
		{
			// This mirrors the booster row with the opposite direction: the value minus 70, where
			// the default 75 gives 5, and purchases raise the saved value to 80, 85, 90, 95.
			if(GUI.Button(new Rect(0, 4*buttonHeight + 150, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, fiveHundred20Style))
			{
				if(totalBottles > 1000)
				{
					PlayerPrefs.SetInt("FiveHundredProbability", 80);

					totalBottles = totalBottles - 1000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
				}
			}
		}
		if((PlayerPrefs.GetInt("FiveHundredProbability", 75) - 70) == 10)
		{
			if(GUI.Button(new Rect(0, 4*buttonHeight + 150, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, fiveHundred40Style))
			{
				if(totalBottles > 5000)
				{
					PlayerPrefs.SetInt("FiveHundredProbability", 85);

					totalBottles = totalBottles - 5000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
				}
			}
		}
		if((PlayerPrefs.GetInt("FiveHundredProbability", 75) - 70) == 15)
		{
			if(GUI.Button(new Rect(0, 4*buttonHeight + 150, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, fiveHundred60Style))
			{
				if(totalBottles > 20000)
				{
					PlayerPrefs.SetInt("FiveHundredProbability", 90);

					totalBottles = totalBottles - 20000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
				}
			}
		}
		if((PlayerPrefs.GetInt("FiveHundredProbability", 75) - 70) == 20)
		{
			if(GUI.Button(new Rect(0, 4*buttonHeight + 150, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, fiveHundred80Style))
			{
				if(totalBottles > 45000)
				{
					PlayerPrefs.SetInt("FiveHundredProbability", 95);

					totalBottles = totalBottles - 45000;
					PlayerPrefs.SetInt("TotalBottles", totalBottles);
				}
			}
		}
		if((PlayerPrefs.GetInt("FiveHundredProbability", 75) - 70) == 25)
		{
			// A difference of 25 (saved value 95) is the top tier; a click does nothing.
			if(GUI.Button(new Rect(0, 4*buttonHeight + 150, Screen.width - 20, (Screen.width - 20) / 4), string.Empty, fiveHundred100Style))
			{
				
			}
		}
		
		// Closes the group opened before the rows; BeginGroup and EndGroup must stay paired.
		GUI.EndGroup();
	}
}
