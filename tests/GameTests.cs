/*
 * Drives the game through Program's scene builders and the engine's frame loop, checking
 * PlayerPrefs, static Time and AudioListener values, console output and which objects
 * GameObject.Find can see. That state is static or on disk, so parallel runs are disabled and the
 * constructor, run by xUnit before each test, resets it. Tests start a scene with one frame, call
 * script methods directly or through Program.Enter, and move time on with Program.Wait.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads a scene from the example's builders and runs the stand-in engine's frames.
/// </summary>
public class GameTests
{
	public GameTests()
	{
		Program.Register();
		// DeleteAll clears memory and file, so keys read their defaults; quit is cleared because
		// Wait runs no frames while it is set and MainMenu's Quit sets it.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Engine.quit = false;
		MainMenu.splashFirstTime = false;
		MainMenu.soundIsFirstTime = true;
	}

	static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		// One frame does it: the pending load runs at its start, then Awake, Start and one Update.
		Program.Wait(0.02f);
	}

	static T Find<T>(string name)
	{
		// Find sees only objects active in the hierarchy, so a hidden name throws
		// NullReferenceException here.
		return GameObject.Find(name).GetComponent<T>();
	}

	static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	static string Printed(Action act)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		// finally puts the console back even when act throws.
		try { act(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	/// <summary>
	/// Presses a button that leaves the scene: within 3.1 s an ad is shown and scene is loaded.
	/// </summary>
	static void LeavesWithAnAd(Action press, string scene)
	{
		press();
		string printed = Printed(() => Program.Wait(3.1f));
		Assert.Contains("Ad shown", printed);
		Assert.Contains("Loaded scene " + scene, printed);
	}

	static void SoundIs(bool on)
	{
		// The saved Sound key, listener volume, BGSound playing and the button sprite named on or
		// off must all agree.
		Assert.Equal(on ? 1 : 0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(on ? 1f : 0f, AudioListener.volume);
		Assert.Equal(on, Find<AudioSource>("BGSound").isPlaying);
		Assert.Equal(on ? "on" : "off", Find<Image>("Btn_Sound").sprite.name);
	}

	static GameObject Lock(string parent, int child)
	{
		// Walks child indexes, not Find, so locks under inactive panels are reachable:
		// Lock("GunDetails", 5) is Sniper's lock.
		return GameObject.Find(parent).transform.GetChild(child).GetChild(0).gameObject;
	}

	[Fact]
	public void SplashLoadsTheMainMenuWithSplashPanelAndSoundOn()
	{
		MainMenu.splashFirstTime = true;
		PlayerPrefs.SetInt("Sound", 0);
		SceneManager.LoadScene("SplashScreen");
		// Two frames: the first loads SplashScreen, the second builds MainMenu, so the splash asks
		// for MainMenu in its first frame.
		Assert.Contains("Loaded scene MainMenu", Printed(() => Program.Wait(0.04f)));
		Assert.True(Shown("Splash"));
		Assert.Equal(0f, AudioListener.volume);
		Program.Wait(3.1f);
		Assert.False(Shown("Splash"));
		SoundIs(true);
	}

	[Fact]
	public void SoundButtonTurnsSoundOffAndOn()
	{
		Load("MainMenu");
		MainMenu menu = Find<MainMenu>("MainMenu");
		menu.Sound_On_Off();
		SoundIs(false);
		menu.Sound_On_Off();
		SoundIs(true);
	}

	[Fact]
	public void MainMenuOpensStorePagesAndQuits()
	{
		Load("MainMenu");
		MainMenu menu = Find<MainMenu>("MainMenu");
		string printed = Printed(() => { menu.More(); menu.RateUs(); menu.Quit(); });
		Assert.Contains("developer?id=Example+Publisher+One", printed);
		Assert.Contains("details?id=" + Application.bundleIdentifier, printed);
		Assert.Contains("Application quit", printed);
	}

	[Fact]
	public void MainMenuPlayShowsAnAdThenTheGunShop()
	{
		Load("MainMenu");
		Find<MainMenu>("MainMenu").Play();
		Assert.True(Shown("Loading"));
		// Nothing prints in the first 145 frames and both lines appear within the next 10, so the
		// delay ends between 2.9 and 3.1 s.
		Assert.Equal("", Printed(() => Program.Wait(2.9f)));
		string printed = Printed(() => Program.Wait(0.2f));
		Assert.Contains("Ad shown", printed);
		Assert.Contains("Loaded scene GunSelection", printed);
	}

	[Fact]
	public void BuyingAGunNeedsEnoughCash()
	{
		PlayerPrefs.SetInt("TotalCash", 100);
		Load("GunSelection");
		GunSelection shop = Find<GunSelection>("GunSelection");
		shop.playButton.SetActive(false);
		// 100 cash is not enough for the Sniper, so nothing changes; the AK47 takes 60, leaving
		// 40.
		shop.BuySniper();
		Assert.Equal(100, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(0, PlayerPrefs.GetInt("BuySniper"));
		Assert.True(Lock("GunDetails", 5).activeSelf);
		Assert.False(shop.playButton.activeSelf);
		shop.BuyAk47();
		Assert.Equal(40, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("BuyAk47"));
		Assert.False(Lock("GunDetails", 1).activeSelf);
		Assert.True(shop.playButton.activeSelf);
		Program.Wait(0.02f);
		Assert.Equal("40", Find<Text>("CashText").text);
	}

	[Fact]
	public void GunShopShowsSavedPurchasesAndSound()
	{
		PlayerPrefs.SetInt("BuyM4", 1);
		PlayerPrefs.SetInt("Sound", 0);
		Load("GunSelection");
		// M4 is child 2 and MP5 child 3; Pistol shows though built inactive, and BGSound, started
		// by the builder, is stopped with Sound at 0.
		Assert.False(Lock("GunDetails", 2).activeSelf);
		Assert.True(Lock("GunDetails", 3).activeSelf);
		Assert.True(Shown("Pistol"));
		Assert.False(Find<AudioSource>("BGSound").isPlaying);
	}

	[Fact]
	public void PickingAGunShowsOnlyItsPanel()
	{
		PlayerPrefs.SetInt("BuyAk47", 1);
		Load("GunSelection");
		GunSelection shop = Find<GunSelection>("GunSelection");
		// Sniper is gun 5 and not bought, so the play button hides; the bought AK47, gun 1, shows
		// it.
		shop.Sniper();
		Assert.Equal(5, GunSelection.selectedGun);
		Assert.True(Shown("Sniper"));
		Assert.False(Shown("Pistol") || Shown("AK47") || Shown("M4") || Shown("MP5") || Shown("Shotgun"));
		Assert.False(shop.playButton.activeSelf);
		shop.Ak47();
		Assert.Equal(1, GunSelection.selectedGun);
		Assert.True(shop.playButton.activeSelf);
	}

	[Fact]
	public void GunShopPlayAndBackShowAnAdThenLoad()
	{
		Load("GunSelection");
		LeavesWithAnAd(Find<GunSelection>("GunSelection").Play, "LevelSelection");
		Load("GunSelection");
		LeavesWithAnAd(Find<GunSelection>("GunSelection").Back, "MainMenu");
	}

	[Fact]
	public void LevelsStayLockedUnlessSavedFalse()
	{
		// Level1 and Level3, whose key is saved as 0, are open, and a missing key counts as
		// locked; the scale of 0 checks that the scene resets it to 1.
		PlayerPrefs.SetInt("level3", 0);
		Time.timeScale = 0f;
		Load("LevelSelection");
		Transform levels = GameObject.Find("Levels").transform;
		for (int i = 0; i < 10; i++)
		{
			Assert.Equal(i == 0 || i == 2, levels.GetChild(i).GetComponent<Button>().interactable);
		}
		Assert.False(Lock("Levels", 2).activeSelf);
		Assert.True(Lock("Levels", 1).activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ChoosingALevelLoadsGameplayWithoutAnAd()
	{
		GameManager.Instance.selected_Level = 0;
		Load("LevelSelection");
		Find<LevelSelection>("LevelSelection").levelToLoad(3);
		Assert.Equal(3, GameManager.Instance.selected_Level);
		Assert.True(Shown("Loading"));
		string printed = Printed(() => Program.Wait(3.1f));
		Assert.DoesNotContain("Ad shown", printed);
		Assert.Contains("Loaded scene Gameplay", printed);
		Load("LevelSelection");
		LeavesWithAnAd(Find<LevelSelection>("LevelSelection").Back, "GunSelection");
	}

	[Fact]
	public void ObjectiveTextTypesALetterAtATimeWithoutStackingTheClip()
	{
		Load("Gameplay");
		Text text = Find<Text>("Objective");
		ObjectiveTextTyper typer = Find<ObjectiveTextTyper>("Objective");
		Assert.Equal("R", text.text);
		Program.Wait(typer.letterSpeed * 2);
		Assert.Equal("Re", text.text);
		Program.Wait(typer.letterSpeed * "Reach the boat".Length);
		Assert.Equal("Reach the boat", text.text);
		Assert.True(Find<AudioSource>("Objective").isPlaying);
		// The clip lasts 1 s from the first letter; a clip played again at a later letter would still play.
		Program.Wait(0.3f);
		Assert.False(Find<AudioSource>("Objective").isPlaying);
	}

	[Fact]
	public void BoatCutsceneCarriesThePlayerToTheEnemies()
	{
		Load("Gameplay");
		Assert.False(Shown("Hull"));
		// Hull is not active in the hierarchy after the load frame, though built active; the
		// single Enter call already hides trigger and rig and shows Hull and Driver.
		Program.Enter("BoatTrigger");
		Assert.False(Shown("BoatTrigger"));
		Assert.True(Find<Animator>("Boat2").enabled);
		Assert.False(Shown("CF2-Realistic-FPS-Prefab-Rig"));
		Assert.True(Shown("Hull") && Shown("Driver"));
		Program.Wait(7.1f);
		// 355 frames later; Vector3 equality compares the three floats exactly, with no tolerance.
		Assert.Equal(new Vector3(651.78f, -18.01f, -181.06f), GameObject.Find("Player").transform.position);
		Assert.True(Shown("CF2-Realistic-FPS-Prefab-Rig"));
		Assert.False(Shown("Boat2"));
		Assert.True(Shown("Soldier1") && Shown("Soldier2"));
	}

	[Fact]
	public void LosingShowsTheDefeatPageWhoseButtonsLeave()
	{
		Load("Gameplay");
		Program.Enter("Water");
		// Water leads to defeat between 0.9 and 1.1 s later, and the panel stops time.
		Program.Wait(0.9f);
		Assert.False(Shown("LevelFailedPanel"));
		Program.Wait(0.2f);
		Assert.True(Shown("LevelFailedPanel"));
		Assert.Equal(0f, Time.timeScale);
		Find<Gameplay>("Gameplay").PlayAgain();
		// PlayAgain restores the scale; at scale 0 Time.time stands still but a pending load still
		// runs next frame.
		Assert.Contains("Loaded scene Gameplay", Printed(() => Program.Wait(0.02f)));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("LevelFailedPanel"));
		Find<FPSPlayer>("Player").hitPoints = 0;
		Program.Wait(2.1f);
		Assert.True(Shown("LevelFailedPanel"));
		Find<Gameplay>("Gameplay").MainMenu();
		Assert.Contains("Loaded scene MainMenu", Printed(() => Program.Wait(0.02f)));
	}

	[Fact]
	public void HealthBarPickupsAndLowHealth()
	{
		Load("Gameplay");
		FPSPlayer player = Find<FPSPlayer>("Player");
		player.hitPoints = 50;
		Program.Wait(0.02f);
		// 50 of 100 hit points gives a fill of 0.5.
		Assert.Equal(0.5f, Find<Image>("FillBar").fillAmount);
		Program.Enter("HealthPickup");
		// The pickup adds 30, from 50 to 80, and hides itself.
		Assert.Equal(80f, player.hitPoints);
		Assert.False(Shown("HealthPickup"));
		player.hitPoints = 1;
		Program.Wait(1.1f);
		Assert.True(Shown("LevelFailedPanel"));
	}

	[Fact]
	public void TimerCountsDownOnlyWhileOnAndFailsAtZero()
	{
		Load("Gameplay");
		timerscript timer = Find<timerscript>("Timer");
		timer.time = 125.7f;
		Program.Wait(0.02f);
		// 125.7 s shows as whole minutes and seconds: 125 s is 02:05.
		Assert.Equal("02:05", timer.timetext.text);
		Assert.True(timer.time < 125.7f);
		Find<Gameplay>("Gameplay").timerIsOn = false;
		float stopped = timer.time;
		Program.Wait(1f);
		Assert.Equal(stopped, timer.time);
		Find<Gameplay>("Gameplay").timerIsOn = true;
		timer.time = 0.01f;
		Program.Wait(2.1f);
		Assert.True(Shown("LevelFailedPanel"));
	}

	[Fact]
	public void ReachingTheExitWinsTheLevel()
	{
		Load("Gameplay");
		Program.Enter("Exit");
		// No frame passes: the win shows within the Enter call.
		Assert.True(Shown("LevelSucessPanel"));
		Assert.Equal(0f, Time.timeScale);
	}
}
