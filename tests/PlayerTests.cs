/*
 * Drives the game through Program.Start and Program.Do as a typed session would, then checks what
 * the scenes print and what they leave in the scene and in PlayerPrefs. The constructor sends
 * Console output into a StringWriter and clears the in-memory PlayerPrefs, so each test begins
 * with no saved progress. Play returns only the text printed during its own call, which lets each
 * assertion look at one step. The Engine collection keeps these tests from running in parallel
 * with ChainTests, because both share the static Engine lists and Console.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game as a user plays it: the player's scenes, driven by typed lines.
[Collection("Engine")]
public class PlayerTests {
	StringWriter output = new StringWriter();

	public PlayerTests() {
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
	}

	// Opens the scene, unless it is null, and types the lines; returns what they printed.
	string Play(string scene, params string[] lines) {
		// Remembers how much had already been printed, so the returned substring holds only this
		// call's output. A null scene continues in the scene that is already loaded.
		int from = output.ToString().Length;
		if (scene != null)
			Program.Start(scene);
		foreach (string line in lines)
			Program.Do(line);
		return output.ToString().Substring(from);
	}

	/// <summary>
	/// Throws NullReferenceException if the object is missing or inactive, because Find returns
	/// null for both.
	/// </summary>
	static bool Interactable(string name) => GameObject.Find(name).GetComponent<Button>().interactable;

	[Fact]
	public void SplashGivesWayToTheMainMenuAfter1_2Seconds() {
		// The scene change is expected between 1.15 and 1.25 seconds of game time. Each wait runs
		// whole 1/60 s frames, so both bounds are only accurate to about a frame.
		Assert.DoesNotContain("scene MainMenu", Play("Logo", "wait 1.15"));
		Assert.Contains("scene MainMenu", Play(null, "wait 0.1"));
	}

	[Fact]
	public void SettingsPageOpensAndClosesWithClickSoundOnlyWhileSoundIsOn() {
		Assert.Contains("sound Menu", Play("MainMenu", "tap Settings"));
		Assert.NotNull(GameObject.Find("SettingsPage"));
		// Setting SoundBoolean to 1 between the two taps is expected to silence the click, so the
		// test treats 1 as sound off.
		PlayerPrefs.SetInt("SoundBoolean", 1);
		Assert.DoesNotContain("sound", Play(null, "tap SettingsBack"));
		Assert.Null(GameObject.Find("SettingsPage"));
	}

	[Fact]
	public void PlayOpensWorld() {
		Assert.Contains("scene World", Play("MainMenu", "tap Play"));
	}

	[Fact]
	public void EmailOpensAMailtoUrlWithDeviceLines() {
		// Single fails unless exactly one "open " line is printed. The URL must use %20 for spaces
		// and %0A for line breaks, and no "+" may appear.
		string url = Play("MainMenu", "tap Email").Split('\n').Single(line => line.StartsWith("open "));
		Assert.StartsWith("open mailto:evdabex@gmail.com?subject=FEEDBACK%2FSUGGESTION&body=Please%20Enter%20your%20message", url);
		Assert.Contains("%0AModel%3A%20", url);
		Assert.Contains("%0AOS%3A%20", url);
		Assert.DoesNotContain("+", url);
	}

	[Fact]
	public void MoreGamesAndRateOpenTheirStorePages() {
		string printed = Play("MainMenu", "tap MoreGames", "tap Rate");
		Assert.Contains("open https://play.google.com/store/search?q=evdabex&hl=en", printed);
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.evdabex.MotoRace2&hl=en", printed);
	}

	[Fact]
	public void EscapeQuits() {
		// Printing "quit" last and setting Engine.quit is also what ends Main's read loop.
		Assert.EndsWith("quit\n", Play("MainMenu", "key Escape"));
		Assert.True(Engine.quit);
	}

	// The first tap's share is still running when the second comes.
	[Fact]
	public void ShareWritesAPngAndStartsTheSendActivityOnce() {
		Play("MainMenu");
		// Invoking onClick directly runs no frame, so the tap that follows arrives while the first
		// share is still in progress.
		GameObject.Find("Share").GetComponent<Button>().onClick();
		string printed = Play(null, "tap Share");
		Assert.Single(Regex.Matches(printed, "startActivity"));
		// The file path comes from the printed EXTRA_STREAM call, and its first eight bytes must
		// equal the ones EncodeToPNG writes first.
		string png = Regex.Match(printed, @"extra.STREAM, file://(\S+\.png)\)").Groups[1].Value;
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, File.ReadAllBytes(png).Take(8));
		Assert.Contains("setAction(android.intent.action.SEND)", printed);
		Assert.Contains("extra.TEXT, Download This Game\nDownload the game", printed);
	}

	[Fact]
	public void ContinueShowsOnlyThePickedCharacter() {
		// Continue starts locked, and SelectedChar is already expected to read 1 after the first
		// frame with cleared prefs.
		Assert.Contains("Continue does not respond", Play("MainMenu", "tap Continue"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedChar"));
		Play(null, "tap Character2", "tap Continue");
		Assert.NotNull(GameObject.Find("Jenny"));
		Assert.Null(GameObject.Find("Propelman"));
		Assert.Null(GameObject.Find("CharacterPanel"));
		Assert.NotNull(GameObject.Find("Title"));
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedChar"));
		// Reloading MainMenu builds the objects hidden in the first round again, so the second
		// pick starts from a fresh screen.
		Play("MainMenu", "tap Character1", "tap Continue");
		Assert.NotNull(GameObject.Find("Propelman"));
		Assert.Null(GameObject.Find("Jenny"));
	}

	[Fact]
	public void LockLevelWritesLockedEntriesAndKeepsASavedOne() {
		// The saved unlock is set before World loads, so it must survive LockLevel writing 0
		// entries for levels such as 2 and 18.
		PlayerPrefs.SetInt("level1.5", 1);
		Play("World");
		Assert.True(PlayerPrefs.HasKey("level1.2") && PlayerPrefs.HasKey("level1.18"));
		Assert.Equal(0, PlayerPrefs.GetInt("level1.2"));
		Assert.Equal(1, PlayerPrefs.GetInt("level1.5"));
	}

	[Fact]
	public void WorldShowsSavedStarsAndUnlocks() {
		// These prefs are set before Play loads World, so they are in place when its scripts run
		// Start.
		PlayerPrefs.SetInt("level1:2stars", 3);
		PlayerPrefs.SetInt("level1.3", 1);
		PlayerPrefs.SetInt("level1.5", 1);
		Assert.Contains("Level4 does not respond", Play("World", "tap Level4"));
		Assert.True(GameObject.Find("2star3").GetComponent<Image>().enabled);
		Assert.False(GameObject.Find("2star0").GetComponent<Image>().enabled);
		Assert.Null(GameObject.Find("LockedLevel3"));
		Assert.NotNull(GameObject.Find("LockedLevel4"));
		Assert.True(Interactable("Level3"));
		Assert.True(Interactable("Pack2"));
	}

	[Fact]
	public void TappedLevelShowsTheLoadingAndOpensAfter3Seconds() {
		// The loading text must show right after the tap. The level must not load by 2.9 s but
		// must load by 3.1 s, which brackets the delay.
		string printed = Play("World", "tap Level1", "show", "wait 2.9");
		Assert.Contains("ProgressText Loading... 0%", printed);
		Assert.DoesNotContain("scene Level1", printed);
		Assert.Contains("scene Level1", Play(null, "wait 0.2"));
	}

	[Fact]
	public void PacksBackAndHome() {
		// An inactive object is invisible to Find, so a null result is how these checks see a
		// hidden panel, arrow or Back button.
		Play("World", "tap Pack1");
		Assert.NotNull(GameObject.Find("LevelPack1"));
		Assert.Null(GameObject.Find("LevelStage"));
		Assert.Null(GameObject.Find("Arrow1"));
		Play(null, "tap Stage");
		Assert.NotNull(GameObject.Find("LevelStage"));
		Assert.Null(GameObject.Find("LevelPack1"));
		Assert.Null(GameObject.Find("Back"));
		Play(null, "tap Pack1", "tap Back");
		Assert.NotNull(GameObject.Find("LevelStage"));
		Assert.NotNull(GameObject.Find("Arrow1"));
		Assert.Null(GameObject.Find("LevelPack1"));
		Assert.Contains("scene MainMenu", Play(null, "tap Home"));
	}

	[Fact]
	public void LevelManagerOpensLevels1And11OnAFirstRun() {
		Play("World");
		Assert.True(Interactable("WorldLevel1") && Interactable("WorldLevel11"));
		Assert.False(Interactable("WorldLevel2") || Interactable("World2") || Interactable("Pack2"));
		// The second Play reloads World so the saved level10 key is read when the scene starts.
		PlayerPrefs.SetInt("level10", 1);
		Play("World");
		Assert.True(Interactable("World2"));
	}

	[Fact]
	public void LevelBackReturnsToTheMainMenu() {
		Assert.Contains("scene MainMenu", Play("Level2", "tap Back"));
	}

	[Fact]
	public void SwipeCutsOnlyTheLinkItCrosses() {
		// The chain hangs at y 3 between x -2 and 2, so a vertical swipe at x 3 passes beside it,
		// while one at x 1.1 crosses link 6. Camera.ScreenToWorldPoint returns positions
		// unchanged, so these numbers are world coordinates.
		Play("Level1", "mouse down 3 4", "mouse 3 2", "mouse up 3 2");
		Chain chain = GameObject.Find("Chain").GetComponent<Chain>();
		Assert.All(chain.links, link => Assert.True(link.hingleJoint_1.enabled));
		Play(null, "mouse down 1.1 4", "mouse 1.1 2", "mouse up 1.1 2");
		Assert.Equal(new[] { 6 }, Enumerable.Range(0, 8).Where(i => !chain.links[i].hingleJoint_1.enabled));
	}
}
