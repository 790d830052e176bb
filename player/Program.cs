// Plays Unity's part: builds each scene's objects, runs the frames and turns typed lines into
// taps, keys and mouse moves.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Program {
	/// <summary>
	/// The first argument names the starting scene and defaults to "Logo". After that, each console
	/// line is handled until input ends or Engine.quit is set, which Application.Quit does.
	/// </summary>
	static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : "Logo");
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
			Do(line);
	}

	/// <summary>
	/// Every builder is registered before loading, because SceneManager.LoadScene indexes
	/// Engine.scenes and a missing key throws KeyNotFoundException. Builders run only when their
	/// scene loads, and calling Start again just overwrites the same keys.
	/// </summary>
	public static void Start(string scene) {
		Engine.scenes["Logo"] = () => new GameObject("Logo").AddComponent<LogoShow>();
		Engine.scenes["MainMenu"] = BuildMainMenu;
		Engine.scenes["World"] = BuildWorld;
		// All level scenes share one builder, so they are built the same way. The scene name stays
		// readable through Application.loadedLevelName.
		for (int i = 1; i <= LockLevel.levels; i++)
			Engine.scenes["Level" + i] = BuildLevel;
		SceneManager.LoadScene(scene);
		// One frame runs at once, so each new script gets Start and a first Update before any
		// typed line is handled.
		Engine.Frame();
	}

	// Handles one typed line, then runs a frame.
	public static void Do(string line) {
		// Words are split on single spaces, so a doubled space yields an empty word. Every command
		// except show throws at word[1] when its argument is missing.
		string[] word = line.Split(' ');
		switch (word[0]) {
		case "tap":
			// Find skips inactive objects, so a hidden button reports "does not respond" just like
			// a missing or locked one. A button built with a null onClick does nothing when
			// tapped.
			Button button = GameObject.Find(word[1])?.GetComponent<Button>();
			if (button != null && button.interactable)
				button.onClick?.Invoke();
			else
				Console.WriteLine(word[1] + " does not respond");
			break;
		case "key":
			// Frame clears the key after one pass, so scripts see it in exactly one Update.
			// Enum.Parse throws for any name KeyCode lacks.
			Input.keyDown = Enum.Parse<KeyCode>(word[1]);
			break;
		case "mouse":
			// For example, "mouse down 3 4" sets mouseDown and the position (3, 4), while "mouse 3
			// 2" clears both flags and only moves. X and Y come from the last two words, so the
			// down or up word is optional.
			Input.mouseDown = word[1] == "down";
			Input.mouseUp = word[1] == "up";
			Input.mousePosition = new Vector3(float.Parse(word[word.Length - 2]), float.Parse(word[word.Length - 1]), 0);
			break;
		case "wait":
			// Frames run until game time reaches the target, so "wait 0.1" at 1/60 s a frame runs
			// about six frames.
			for (float end = Time.time + float.Parse(word[1]); Time.time < end;)
				Engine.Frame();
			// Returning instead of breaking skips the extra frame at the end of Do, so a wait adds
			// only its own frames.
			return;
		case "show":
			// Objects are listed in creation order. An object is skipped only if its Image is
			// disabled, so objects without an Image still appear. A lock, a Text's content and any
			// disabled hinge joint are appended, as in "ProgressText Loading... 0%".
			foreach (GameObject shown in Engine.objects)
				if (shown.activeInHierarchy && shown.GetComponent<Image>()?.enabled != false)
					Console.WriteLine(shown.name
						+ (shown.GetComponent<Button>()?.interactable == false ? " locked" : "")
						+ (shown.GetComponent<Text>() != null ? " " + shown.GetComponent<Text>().text : "")
						+ (shown.GetComponents<HingeJoint2D>().Any(joint => !joint.enabled) ? " joint off" : ""));
			break;
		default:
			// Any unknown command, including an empty line, prints this list and still runs a
			// frame.
			Console.WriteLine("commands: tap NAME, key Escape, mouse down X Y, mouse X Y, mouse up X Y, wait SECONDS, show");
			break;
		}
		// One frame after every other command lets Update and coroutines see that command's
		// one-frame input flags before Frame clears them.
		Engine.Frame();
	}

	/// <summary>
	/// The GameObject constructor registers the object in Engine.objects. Passing false hides it
	/// from Find, from show and from Frame's Start and Update calls.
	/// </summary>
	static GameObject Make(string name, bool active = true) {
		GameObject made = new GameObject(name);
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// Returns the GameObject, not the Button. With interactable false, the tap command reports
	/// that the button does not respond.
	/// </summary>
	static GameObject MakeButton(string name, Action onClick, bool interactable = true) {
		GameObject made = new GameObject(name);
		Button button = made.AddComponent<Button>();
		button.onClick = onClick;
		button.interactable = interactable;
		return made;
	}

	/// <summary>
	/// Each script's fields are assigned right after AddComponent and before any frame runs, so
	/// they are already set when the first Frame calls Start.
	/// </summary>
	static void BuildMainMenu() {
		GameObject menuObject = new GameObject("Menu");
		// When played, this AudioSource prints "sound Menu", which is what PlayerTests looks for.
		menuObject.AddComponent<AudioSource>();
		MainMenu menu = menuObject.AddComponent<MainMenu>();
		menu.settingpage = new GameObject("SettingsPage");
		MakeButton("Play", menu.StartGame);
		MakeButton("Settings", menu.settingGame);
		MakeButton("SettingsBack", menu.settingBackGame);
		MakeButton("Share", menu.shareScreenshot);
		MakeButton("Email", menu.EmailUs);
		MakeButton("MoreGames", menu.MoreGames);
		MakeButton("Rate", menu.RateUs);
		PlayerSelection selection = new GameObject("PlayerSelection").AddComponent<PlayerSelection>();
		selection.panel = new GameObject("CharacterPanel");
		selection.propelman = Make("Propelman", false);
		selection.jenny = Make("Jenny", false);
		selection.title = Make("Title", false);
		// Each lambda passes a fixed character number. Continue starts locked.
		MakeButton("Character1", () => selection.SelectPlayer(1));
		MakeButton("Character2", () => selection.SelectPlayer(2));
		selection.continueButton = MakeButton("Continue", selection.continueGame, false).GetComponent<Button>();
	}

	static void BuildWorld() {
		GameObject worldObject = new GameObject("LevelSelect");
		worldObject.AddComponent<AudioSource>();
		worldObject.AddComponent<LockLevel>();
		LevelSelectScript select = worldObject.AddComponent<LevelSelectScript>();
		for (int i = 1; i <= LockLevel.levels; i++) {
			// The number is copied into a local on each pass because a C# for-loop variable is
			// shared by all closures, so without the copy every button would select the level
			// after the last one.
			string level = i.ToString();
			MakeButton("Level" + i, () => select.Selectlevel(level), i == 1);
			if (i > 1)
				Make("LockedLevel" + i);
			// Four star images are built per level, named like "2star0" to "2star3", and all start
			// hidden.
			for (int stars = 0; stars <= 3; stars++)
				new GameObject(i + "star" + stars).AddComponent<Image>().enabled = false;
		}
		select.levelScreens = new GameObject[] { Make("LevelScreen1"), Make("LevelScreen2") };
		// World2 is created once and handed to both LevelSelectScript and LevelManagerNew, so both
		// act on the same button.
		select.World2 = MakeButton("World2", null, false);
		select.loadingText = new GameObject("LoadingText").AddComponent<Text>();
		select.background = Make("Background", false);
		select.ptext = Make("ProgressText", false);
		select.ptext.AddComponent<Text>();
		select.progressBar = Make("ProgressBar", false);
		select.LevelStage = Make("LevelStage");
		select.LevelPack1 = Make("LevelPack1", false);
		select.LevelPack2 = Make("LevelPack2", false);
		// Back starts inactive, so neither Find nor the tap command can reach it until something
		// activates it.
		select.BackButton = MakeButton("Back", select.BackLevel);
		select.BackButton.SetActive(false);
		select.HomeButton = MakeButton("Home", select.HomeGo);
		select.Arrow1 = Make("Arrow1");
		select.Arrow2 = Make("Arrow2");
		// Each pack button gets its own LevelSelector whose panel is that pack.
		MakeButton("Pack1", Selector(select, select.LevelPack1).SwitchMenu);
		MakeButton("Pack2", Selector(select, select.LevelPack2).SwitchMenu, false);
		// The stage selector also carries both packs and the first level screen in PanelToHide1 to
		// PanelToHide3, and the Stage button calls its BackToGameplaySelection.
		LevelSelector stage = Selector(select, select.LevelStage);
		stage.PanelToHide1 = select.LevelPack1;
		stage.PanelToHide2 = select.LevelPack2;
		stage.PanelToHide3 = select.levelScreens[0];
		MakeButton("Stage", stage.BackToGameplaySelection);

		LevelManagerNew manager = new GameObject("LevelManager").AddComponent<LevelManagerNew>();
		// Range(1, 15) yields the numbers 1 through 15. The buttons are built interactable and
		// without click handlers.
		manager.buttons = Enumerable.Range(1, 15).Select(i => MakeButton("WorldLevel" + i, null)).ToArray();
		manager.World2 = select.World2;
		manager.World3 = MakeButton("World3", null, false);
		manager.levelScreens = new GameObject[] { Make("WorldScreen1"), Make("WorldScreen2"), Make("WorldScreen3") };
	}

	// A LevelSelector that shows its panel over the level stage.
	static LevelSelector Selector(LevelSelectScript select, GameObject panel) {
		LevelSelector selector = new GameObject("LevelSelector").AddComponent<LevelSelector>();
		selector.LevelSelectionPanel = panel;
		selector.PanelToHide = select.LevelStage;
		selector.BackButton = select.BackButton;
		selector.HomeButton = select.HomeButton;
		selector.Arrow1 = select.Arrow1;
		selector.Arrow2 = select.Arrow2;
		return selector;
	}

	/// <summary>
	/// Every level scene is built the same way. The anchors are assigned before any frame runs.
	/// </summary>
	static void BuildLevel() {
		GameObject levelObject = new GameObject("Level");
		levelObject.AddComponent<AudioSource>();
		MakeButton("Back", levelObject.AddComponent<MainLevel>().BackLevel);
		Chain chain = new GameObject("Chain").AddComponent<Chain>();
		chain.A = Anchor("A", -2);
		chain.B = Anchor("B", 2);
		GameObject cutter = new GameObject("CutMouse");
		cutter.AddComponent<LineRenderer>();
		cutter.AddComponent<CutMouse>();
	}

	// The chain hangs between anchors at (-2, 3) and (2, 3).
	static GameObject Anchor(string name, float x) {
		GameObject anchor = new GameObject(name);
		anchor.transform.position = new Vector3(x, 3, 0);
		anchor.AddComponent<Rigidbody2D>();
		return anchor;
	}
}
