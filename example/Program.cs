// Plays Unity's part for this game: builds each scene's named objects with their fields set as the
// scene would, runs frames of 0.02 s, and passes on the button presses and trigger touches typed at
// the console.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Program
{
	public static void Main()
	{
		// Frame looks the pending scene name up in Engine.Scenes, so Register must run first; the
		// single 0.02 s Wait then builds SplashScreen and runs Awake, Start and Update on its
		// scripts before any input is read.
		Register();
		SceneManager.LoadScene("SplashScreen");
		Wait(0.02f);
		string line;
		// The loop ends on quit, at end of input, or once a script calls Application.Quit, which
		// sets Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// A blank line gives no words, so the empty command falls through to the help text.
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string command = word.Length > 0 ? word[0] : "";
			// Numbers use the invariant culture; click boxes its ints for MethodInfo.Invoke, so
			// "click levelToLoad 3" calls levelToLoad(3).
			if (command == "quit") break;
			else if (command == "wait" && word.Length == 2) Wait(float.Parse(word[1], CultureInfo.InvariantCulture));
			else if (command == "enter" && word.Length == 2) Enter(word[1]);
			else if (command == "hp" && word.Length == 2) GameObject.Find("Player").GetComponent<FPSPlayer>().hitPoints = float.Parse(word[1], CultureInfo.InvariantCulture);
			else if (command == "click" && word.Length >= 2) Click(word[1], word.Skip(2).Select(n => (object)int.Parse(n)).ToArray());
			else if (command == "show")
			{
				// Show walks every root, inactive ones too, so it lists objects that
				// GameObject.Find cannot see.
				foreach (GameObject root in Engine.roots) Show(root, "");
				Console.WriteLine("time scale " + Time.timeScale + ", listener volume " + AudioListener.volume);
			}
			else Console.WriteLine("commands: click METHOD [N], wait SECONDS, enter NAME, hp N, show, quit");
		}
	}

	public static void Wait(float seconds)
	{
		// Rounds half to even: Wait(3.1f) runs 155 frames and Wait(0.01f) none, as 0.5 rounds to
		// 0. With Time.timeScale at 0 frames still run but Time.time stands still.
		for (int i = 0; i < Math.Round(seconds / 0.02f) && !Engine.quit; i++) Engine.Frame(0.02f);
	}

	/// <summary>
	/// The player walks into the object name: OnTriggerEnter on the player's scripts with its collider.
	/// </summary>
	public static void Enter(string name)
	{
		// Find sees only objects active in the hierarchy, so a name with no active object gets the
		// message; otherwise every script on the active Player object gets OnTriggerEnter, and
		// Engine.Call skips those without it.
		GameObject other = GameObject.Find(name);
		if (other == null) Console.WriteLine("No active object " + name);
		else foreach (MonoBehaviour b in Engine.Scripts().Where(b => b.gameObject.name == "Player")) Engine.Call(b, "OnTriggerEnter", other.GetComponent<Collider>());
	}

	static void Click(string method, object[] args)
	{
		// GetMethod without binding flags finds public methods only; the first match in Active
		// order, parents before children, gets the call.
		MonoBehaviour script = Engine.Scripts().FirstOrDefault(b => b.GetType().GetMethod(method) != null);
		if (script == null) Console.WriteLine("No script in this scene has " + method);
		else Engine.Call(script, method, args);
	}

	static void Show(GameObject g, string indent)
	{
		string line = indent + g.name + (g.activeSelf ? "" : " (inactive)");
		if (g.GetComponent<Text>() != null) line += " text \"" + g.GetComponent<Text>().text + "\"";
		if (g.GetComponent<Button>() != null) line += " interactable " + g.GetComponent<Button>().interactable;
		if (g.GetComponent<Image>() != null) line += " sprite " + (g.GetComponent<Image>().sprite?.name ?? "none") + " fill " + g.GetComponent<Image>().fillAmount;
		if (g.GetComponent<AudioSource>() != null) line += " playing " + g.GetComponent<AudioSource>().isPlaying;
		if (g.GetComponent<Animator>() != null) line += " animator " + g.GetComponent<Animator>().enabled;
		Console.WriteLine(line);
		for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, indent + "  ");
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		// The constructor links the object into roots or under parent at once; active false only
		// clears activeSelf, which hides its children from Find too.
		GameObject g = new GameObject(name, parent);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// The five scenes, with the objects that the scripts find by name.
	/// </summary>
	public static void Register()
	{
		// Frame calls Awake only after a builder returns, so fields set in it are in place for
		// Awake.
		Engine.Scenes["SplashScreen"] = () => Make("SplashScreen").AddComponent<SplashScreen>();
		Engine.Scenes["MainMenu"] = () =>
		{
			MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
			menu.splash = Make("Splash", null, false);
			menu.loading = Make("Loading", null, false);
			menu.accountName = MainMenu.DevName.quatavo;
			Make("BGSound").AddComponent<AudioSource>();
			Make("Btn_Sound").AddComponent<Image>();
		};
		Engine.Scenes["GunSelection"] = () =>
		{
			GunSelection shop = Make("GunSelection").AddComponent<GunSelection>();
			shop.playButton = Make("PlayButton");
			shop.loading = Make("Loading", null, false);
			GameObject guns = Make("GunDetails");
			// Panels are built inactive under GunDetails, Pistol at index 0 through Sniper at 5;
			// each but Pistol gets a Lock as child 0.
			foreach (string gun in new[] { "Pistol", "AK47", "M4", "MP5", "Shotgun", "Sniper" })
			{
				GameObject panel = Make(gun, guns, false);
				if (gun != "Pistol") Make("Lock", panel);
			}
			Make("CashText").AddComponent<Text>();
			Make("BGSound").AddComponent<AudioSource>().Play();
		};
		Engine.Scenes["LevelSelection"] = () =>
		{
			Make("LevelSelection").AddComponent<LevelSelection>().loading = Make("Loading", null, false);
			GameObject levels = Make("Levels");
			// Level1 to Level10 are child indexes 0 to 9, and all but Level1 get a Lock child.
			for (int i = 1; i <= 10; i++)
			{
				GameObject level = Make("Level" + i, levels);
				level.AddComponent<Button>();
				if (i > 1) Make("Lock", level);
			}
			Make("BGSound").AddComponent<AudioSource>().Play();
		};
		Engine.Scenes["Gameplay"] = () =>
		{
			Gameplay gameplay = Make("Gameplay").AddComponent<Gameplay>();
			gameplay.LevelSucessPanel = Make("LevelSucessPanel", null, false);
			gameplay.LevelFailedPanel = Make("LevelFailedPanel", null, false);
			gameplay.timerIsOn = true;
			GameObject player = Make("Player");
			// FPSPlayer, Player and PlayerHealth share this object, so each receives what Enter
			// sends.
			player.AddComponent<FPSPlayer>().hitPoints = 100;
			player.AddComponent<Player>();
			player.AddComponent<PlayerHealth>().maxHealth = 100;
			Make("CF2-Realistic-FPS-Prefab-Rig");
			GameObject boat = Make("Boat2");
			boat.AddComponent<Animator>().enabled = false;
			Make("Hull", boat);
			Make("Driver", boat);
			GameObject enemies = Make("Enemy2");
			Make("Soldier1", enemies, false);
			Make("Soldier2", enemies, false);
			Make("BoatTrigger").AddComponent<Collider>();
			Make("Water").AddComponent<Collider>().gameObject.tag = "isWater";
			Make("HealthPickup").AddComponent<Collider>().gameObject.tag = "Usable";
			Make("Exit").AddComponent<Collider>().gameObject.tag = "Finish";
			Make("FillBar").AddComponent<Image>();
			timerscript timer = Make("Timer").AddComponent<timerscript>();
			timer.time = 180;
			timer.timetext = timer.gameObject.AddComponent<Text>();
			GameObject objective = Make("Objective");
			objective.AddComponent<Text>().text = "Reach the boat";
			// isPlaying stays true for the clip's 1 s of scaled time after a PlayOneShot of it.
			objective.AddComponent<ObjectiveTextTyper>().clip = new AudioClip { length = 1f };
		};
	}
}
