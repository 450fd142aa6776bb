/*
 * Runs scenes through Player.Run with preset PlayerPrefs and a scripted list of clicks, then
 * checks the PlayerPrefs left behind and the text the player printed. Game.Play replaces all prefs
 * before each run, so a test starts from exactly the keys it lists. Game.Pref reads unset keys as
 * -1, which tells "never written" apart from zero. Output is matched on scene banners, "(sound:
 * name)" lines, bracketed button names, and the message LoadScene prints for a requested name that
 * is no MonoBehaviour type in the player's assembly.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Helpers shared by every test class below.
/// </summary>
static class Game
{
	// Starts the scene on the given PlayerPrefs lines and sends the commands; returns what the
	// player printed.
	public static string Play(string scene, string prefs, params string[] commands)
	{
		// Spaces become line breaks, so keys and values must not contain spaces. An empty prefs
		// string becomes one empty line, which Load skips because it has no '=' after the first
		// character.
		PlayerPrefs.Load(new StringReader(prefs.Replace(' ', '\n')));
		StringWriter output = new StringWriter();
		// The commands are joined by newlines, and the end of the reader ends Run. A command
		// naming no button on the current screen is reported and skipped. The bool result is
		// ignored, so a missing start scene shows up only in the output.
		Player.Run(scene, new StringReader(string.Join("\n", commands)), output);
		return output.ToString();
	}

	public static int Pref(string key)
	{
		// -1 never appears as a real value in these tests, so it marks a key that was never set.
		return PlayerPrefs.GetInt(key, -1);
	}

	public static string Asked(string scene)
	{
		// Only the start of the player's message is matched, so it also matches when the rest of
		// the line follows.
		return "Scene " + scene + " was asked for";
	}
}

public class StartupTests
{
	[Fact]
	public void ClassicResetsTheRunAndOpensClassicSelectLevel()
	{
		// TotalBottles survives the reset (700 in, 700 out), while TimeLimit, which was never
		// preset, is written as 60.
		string output = Game.Play("Startup", "TotalBottles=700 Score=90 Level=5 LevelEndScore=80 Target=400 isBomb=1 isShield=1 isBonus=1", "classicStyle");
		Assert.Equal(new[] { 0, 1, 0, 50, 60, 700 }, new[] { Game.Pref("Score"), Game.Pref("Level"), Game.Pref("LevelEndScore"), Game.Pref("Target"), Game.Pref("TimeLimit"), Game.Pref("TotalBottles") });
		Assert.Equal(new[] { 0, 0, 0 }, new[] { Game.Pref("isBomb"), Game.Pref("isShield"), Game.Pref("isBonus") });
		Assert.Contains("(sound: ButtonSound)", output);
		Assert.Contains("== ClassicSelectLevel ==", output);
	}

	[Theory]
	[InlineData(10000, 0, 1)]
	[InlineData(9999, 9999, -1)]
	public void WindUnlocksForExactlyTheCoins(int coins, int coinsLeft, int windUnlocked)
	{
		// 10000 coins spend down to 0 and set the flag. 9999 coins leave both coins and flag
		// untouched, so the flag stays unset at -1.
		string output = Game.Play("Startup", "TotalBottles=" + coins, "windLockedStyle");
		Assert.Equal(coinsLeft, Game.Pref("TotalBottles"));
		Assert.Equal(windUnlocked, Game.Pref("WindUnlocked"));
		Assert.Contains("(sound: ButtonSound)", output);
		// The last printed screen ends with windStyle before quitStyle only after the unlock.
		Assert.Equal(windUnlocked == 1, output.EndsWith("[windStyle]\n[quitStyle]\n"));
	}

	[Fact]
	public void WindResetsTheRunAndOpensWindSelectLevel()
	{
		string output = Game.Play("Startup", "WindUnlocked=1 TotalBottles=30 Score=90 Level=5 isBomb=1 isShield=1 isBonus=1", "windStyle");
		Assert.Equal(new[] { 0, 1, 50, 30 }, new[] { Game.Pref("Score"), Game.Pref("Level"), Game.Pref("Target"), Game.Pref("TotalBottles") });
		Assert.Equal(new[] { 0, 0, 0 }, new[] { Game.Pref("isBomb"), Game.Pref("isShield"), Game.Pref("isBonus") });
		Assert.Contains("== WindSelectLevel ==", output);
	}

	[Fact]
	public void QuitWritesBackWhatWasReadAndEnds()
	{
		// quitStyle sets quitAsked, so Run stops reading and classicStyle is never clicked. Score
		// stays -1, which proves the reset did not run.
		Game.Play("Startup", "Level=4 LevelEndScore=120 HighScore=300 Target=250 TotalBottles=900", "quitStyle", "classicStyle");
		Assert.Equal(new[] { 4, 120, 300, 250, 900, -1 }, new[] { Game.Pref("Level"), Game.Pref("LevelEndScore"), Game.Pref("HighScore"), Game.Pref("Target"), Game.Pref("TotalBottles"), Game.Pref("Score") });
	}
}

public class SelectLevelTests
{
	[Theory]
	[InlineData("ClassicSelectLevel", "easyStyle", "", "ClassicEasy", 1)]
	[InlineData("ClassicSelectLevel", "mediumStyle", "ClassicMediumUnlocked=1", "ClassicMedium", 1)]
	[InlineData("ClassicSelectLevel", "hardStyle", "ClassicHardUnlocked=1", "ClassicHard", 1)]
	[InlineData("WindSelectLevel", "easyStyle", "", "WindEasy", 2)]
	[InlineData("WindSelectLevel", "mediumStyle", "WindMediumUnlocked=1", "WindMedium", 2)]
	[InlineData("WindSelectLevel", "hardStyle", "WindHardUnlocked=1", "WindHard", 2)]
	public void StageStartResetsTheRunAndSpendsABooster(string scene, string button, string prefs, string stage, int lastSelectLevel)
	{
		// The leading space keeps the scene's unlock pref on its own line, even when prefs is
		// empty.
		string output = Game.Play(scene, prefs + " Score=70 Level=3 Target=200 isBomb=1 isShield=1 isBonus=1", button);
		Assert.Equal(new[] { 0, 1, 50, 60 }, new[] { Game.Pref("Score"), Game.Pref("Level"), Game.Pref("Target"), Game.Pref("TimeLimit") });
		Assert.Equal(new[] { 0, 0, 0 }, new[] { Game.Pref("isBomb"), Game.Pref("isShield"), Game.Pref("isBonus") });
		// With no RemainingScoreBooster preset, one stage start leaves 2.
		Assert.Equal(2, Game.Pref("RemainingScoreBooster"));
		Assert.Equal(1, Game.Pref("IsScoreBoosted"));
		Assert.Equal(lastSelectLevel, Game.Pref("LastSelectLevel"));
		Assert.Contains(Game.Asked(stage), output);
	}

	[Fact]
	public void StageStartsUnboostedWithNoBoosterLeft()
	{
		// With the count already at 0, it does not go negative, and the boost flag is cleared.
		Game.Play("ClassicSelectLevel", "RemainingScoreBooster=0 IsScoreBoosted=1", "easyStyle");
		Assert.Equal(0, Game.Pref("RemainingScoreBooster"));
		Assert.Equal(0, Game.Pref("IsScoreBoosted"));
	}

	[Theory]
	[InlineData("ClassicSelectLevel", "medium", 2500, "ClassicMediumUnlocked")]
	[InlineData("ClassicSelectLevel", "hard", 7500, "ClassicHardUnlocked")]
	[InlineData("WindSelectLevel", "medium", 15000, "WindMediumUnlocked")]
	[InlineData("WindSelectLevel", "hard", 25000, "WindHardUnlocked")]
	public void UnlockTakesExactlyThePrice(string scene, string difficulty, int price, string flag)
	{
		// One coin short, the locked button does nothing: coins stay at price - 1 and the flag
		// stays unset.
		Game.Play(scene, "TotalBottles=" + (price - 1), difficulty + "LockedStyle");
		Assert.Equal(price - 1, Game.Pref("TotalBottles"));
		Assert.Equal(-1, Game.Pref(flag));

		// This second Play reloads prefs from scratch. Once unlocked, the difficulty's button is
		// on screen, so the second command is accepted.
		string output = Game.Play(scene, "TotalBottles=" + price, difficulty + "LockedStyle", difficulty + "Style");
		Assert.Equal(0, Game.Pref("TotalBottles"));
		Assert.Equal(1, Game.Pref(flag));
		// For example, ("ClassicSelectLevel", "medium") expects a request for "ClassicMedium".
		Assert.Contains(Game.Asked(scene.Replace("SelectLevel", char.ToUpper(difficulty[0]) + difficulty.Substring(1))), output);
	}

	[Theory]
	[InlineData("ClassicSelectLevel")]
	[InlineData("WindSelectLevel")]
	public void UpgradesAndEscapeLeaveTheScreen(string scene)
	{
		Assert.Contains("== Upgrades ==", Game.Play(scene, "", "upgradesStyle"));
		// Escape is held for one frame only, and that is enough to leave the screen.
		Assert.Contains("== Startup ==", Game.Play(scene, "", "Escape"));
	}
}

public class UpgradesTests
{
	[Theory]
	[InlineData("stoneSpeed", "StoneSpeed", 150)]
	[InlineData("windSpeed", "WindMaxSpeed", 1)]
	[InlineData("booster", "FiftyProbability", 45)]
	[InlineData("fiveHundred", "FiveHundredProbability", 95)]
	public void EachTierIsBoughtForMoreThanItsPrice(string row, string key, int last)
	{
		// After five tiers, exactly 1 coin is left, so the five prices add up to 71000. Because of
		// the strict rule tested below, every purchase needs more than its price.
		Game.Play("Upgrades", "TotalBottles=71001", row + "20Style", row + "40Style", row + "60Style", row + "80Style", row + "100Style");
		Assert.Equal(last, Game.Pref(key));
		Assert.Equal(1, Game.Pref("TotalBottles"));
	}

	[Fact]
	public void StoneSpeedSetsTheWindMultiplierAsAFloat()
	{
		// Two stoneSpeed tiers fit in 6001 coins.
		Game.Play("Upgrades", "TotalBottles=6001", "stoneSpeed20Style", "stoneSpeed40Style");
		StringWriter saved = new StringWriter();
		PlayerPrefs.Save(saved);
		// WindMultiplier is stored as float text. GetInt would fail to parse "12.0" and return the
		// default, so the test reads the saved lines instead. The "0.0######" format keeps the
		// ".0".
		Assert.Contains("WindMultiplier=12.0\n", saved.ToString());
	}

	[Fact]
	public void OneClickBuysOneTier()
	{
		// 100000 coins fall to 99000, so the first windSpeed tier costs 1000 and sets WindMaxSpeed
		// to 4.
		Game.Play("Upgrades", "TotalBottles=100000", "windSpeed20Style");
		Assert.Equal(4, Game.Pref("WindMaxSpeed"));
		Assert.Equal(99000, Game.Pref("TotalBottles"));
	}

	[Fact]
	public void ExactlyThePriceIsNotEnough()
	{
		// 1000 coins against a price of 1000 buy nothing.
		Game.Play("Upgrades", "TotalBottles=1000", "booster20Style");
		Assert.Equal(-1, Game.Pref("FiftyProbability"));
		Assert.Equal(1000, Game.Pref("TotalBottles"));
	}

	[Theory]
	[InlineData("LastSelectLevel=1", "ClassicSelectLevel")]
	[InlineData("LastSelectLevel=2", "WindSelectLevel")]
	[InlineData("", "WindSelectLevel")]
	public void EscapeReturnsToTheSelectScreen(string prefs, string scene)
	{
		Assert.Contains("== " + scene + " ==", Game.Play("Upgrades", prefs, "Escape"));
	}
}

public class LevelsTests
{
	[Fact]
	public void ClearedStageShowsTheResultAndSetsTheFlags()
	{
		// With no commands, the reader is empty at once, so only the first settled screen is
		// printed. Its first line, 40, is the TotalBottles value.
		string output = Game.Play("Levels", "Score=200 Level=2 LastLoadedLevel=1 HighScore=150 TotalBottles=40");
		Assert.Contains("40\nStage 2 Clear\nYour Score : 200\nHigh Score : 200\nNext Target : 330\n[nextStyle]\n[restartStyle]\n[exitStyle]\n", output);
		Assert.Equal(200, Game.Pref("LevelEndScore"));
		Assert.Equal(200, Game.Pref("HighScore"));
		Assert.Equal(1, Game.Pref("isShield"));
		Assert.Equal(-1, Game.Pref("isBomb"));
		Assert.Equal(-1, Game.Pref("isBonus"));
	}

	[Fact]
	public void FailedStageRestartsAtStartup()
	{
		// At LastLoadedLevel 3 the target is 340, so 300 fails. HighScore stays at 500, and
		// LevelEndScore is not written.
		string output = Game.Play("Levels", "Score=300 Level=2 LastLoadedLevel=3 HighScore=500", "restartStyle");
		Assert.Contains("Stage Failed\nScore : 300\n[restartStyle]\n", output);
		Assert.Contains("== Startup ==", output);
		Assert.Equal(-1, Game.Pref("LevelEndScore"));
		Assert.Equal(500, Game.Pref("HighScore"));
	}

	[Theory]
	[InlineData(1, 180)]
	[InlineData(2, 300)]
	[InlineData(3, 340)]
	public void StageIsClearedAboveItsTarget(int lastLoaded, int target)
	{
		// A score equal to the target fails, and one point more clears the stage.
		Assert.Contains("Stage Failed", Game.Play("Levels", "Level=2 LastLoadedLevel=" + lastLoaded + " Score=" + target));
		Assert.Contains("Stage 2 Clear", Game.Play("Levels", "Level=2 LastLoadedLevel=" + lastLoaded + " Score=" + (target + 1)));
	}

	[Fact]
	public void EveryFourthLevelIsClearedAndTheNextIsABonusStage()
	{
		// Level 4 clears even with a score of 0, sets isBomb, and shows a next target of 1500.
		Assert.Contains("Stage 4 Clear\nYour Score : 0\nHigh Score : 0\nNext Target : 1500\n", Game.Play("Levels", "Level=4 LastLoadedLevel=2 Score=0"));
		Assert.Equal(1, Game.Pref("isBomb"));

		// Level 3 after LastLoadedLevel 6 is shown as a bonus stage and sets isBonus.
		Assert.Contains("Bonus Stage", Game.Play("Levels", "Level=3 LastLoadedLevel=6 Score=1000"));
		Assert.Equal(1, Game.Pref("isBonus"));
	}

	[Theory]
	[InlineData(1, "ClassicEasy", 330)]
	[InlineData(2, "ClassicMedium", 600)]
	[InlineData(3, "ClassicHard", 690)]
	[InlineData(4, "WindEasy", 330)]
	[InlineData(5, "WindMedium", 600)]
	[InlineData(6, "WindHard", 690)]
	public void NextSavesTheNextStageAndReloadsTheMode(int lastLoaded, string stage, int target)
	{
		// LastLoadedLevel 1 to 6 select the stage to request. The wind stages repeat the classic
		// targets (330, 600, 690).
		string output = Game.Play("Levels", "Score=1000 Level=2 LastLoadedLevel=" + lastLoaded, "nextStyle");
		Assert.Contains(Game.Asked(stage), output);
		Assert.Equal(3, Game.Pref("Level"));
		Assert.Equal(target, Game.Pref("Target"));
	}

	[Fact]
	public void ExitSavesThePlayedStageAndRestartGoesToStartup()
	{
		string output = Game.Play("Levels", "Score=200 Level=2 LastLoadedLevel=1 HighScore=150 TotalBottles=40", "exitStyle");
		Assert.Contains("== Startup ==", output);
		// Exit keeps Level at 2, while next advances it to 3.
		Assert.Equal(new[] { 2, 200, 200, 330, 40 }, new[] { Game.Pref("Level"), Game.Pref("LevelEndScore"), Game.Pref("HighScore"), Game.Pref("Target"), Game.Pref("TotalBottles") });

		output = Game.Play("Levels", "Score=200 Level=2 LastLoadedLevel=1 HighScore=150", "restartStyle");
		Assert.Contains("== Startup ==", output);
		Assert.Equal(200, Game.Pref("HighScore"));
	}
}

public class BombHitTests
{
	[Fact]
	public void BombHitShowsTheScoreAndLeaves()
	{
		string output = Game.Play("BombHit", "TotalBottles=40 HighScore=90 Score=12", "removeBombStyle");
		// The click prints the sound, then the Store request, in that order. The sound name is
		// lowercase because LoadScene names each AudioClip after its field.
		Assert.Contains("40\nBoom !!!\nScore : 12\n[removeBombStyle]\n[newgameStyle]\n(sound: buttonSound)\n" + Game.Asked("Store"), output);
		Assert.Equal(40, Game.Pref("TotalBottles"));
		Assert.Equal(90, Game.Pref("HighScore"));

		Assert.Contains("== Startup ==", Game.Play("BombHit", "", "newgameStyle"));
		Assert.Contains("== Startup ==", Game.Play("BombHit", "", "Escape"));
	}
}
