/*
 * Runs the main menu. It shows a three-second splash once per app session and sets sound on at the
 * first visit of a session. It then matches the background music and the sound button sprite to
 * the "Sound" preference. The buttons open store pages, quit, toggle sound, or move to gun
 * selection after a three-second loading delay and an ad call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

	public enum DevName{quatavo, garvatia, tribune, PELDERIX,SolneMex};

	public DevName accountName;



	public GameObject splash;
	public GameObject loading;
	/// <summary>
	/// Static flags keep their values across scene reloads within one run, so returning to the menu
	/// skips the splash and does not reset Sound.
	/// </summary>
	public static bool splashFirstTime = true;
	public static bool soundIsFirstTime = true;

	void Awake() {

		if (splashFirstTime) {
			StartCoroutine (Splash ());
			splashFirstTime = false;
		}
	}
	void Start ()
	{
		if (soundIsFirstTime) {
			// Every new session starts with sound on, replacing a muted value saved in an earlier
			// run.
			PlayerPrefs.SetInt ("Sound", 1);
			soundIsFirstTime = false;
		}

		Time.timeScale = 1f;
		if(PlayerPrefs.GetInt("Sound")==1){

			GameObject.Find ("BGSound").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("Btn_Sound").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("on");
		}
		else{
			GameObject.Find ("BGSound").GetComponent<AudioSource> ().Stop ();
			GameObject.Find ("Btn_Sound").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("off");
		}

	}

	public void Play(){
		loading.SetActive (true);
		StartCoroutine (GoToTheGunSelection());
    }

	// Go to the app more jogos
	public void More(){
		// accountName is chosen in the Inspector; each enum value opens a different developer
		// page, compared by its name string.
		if (accountName.ToString () == "quatavo") {
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Publisher+One");
		} else if (accountName.ToString () == "garvatia") {
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Publisher+Two");
		} else if (accountName.ToString () == "tribune") {
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Publisher+Three");
		} else if (accountName.ToString () == "PELDERIX") {
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Publisher+Four");
		} else if (accountName.ToString () == "SolneMex") {
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Publisher+Five");
		}
	}

	// Go to the app store
	public void RateUs(){
		// Builds the store listing link from the app's bundle identifier.
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
	}
		
	public void Quit(){
		Application.Quit ();
	}

	# region Audio Management
	// Disable and Enables the game sound
	public void Sound_On_Off(){
		// Toggles Sound between 1 and 0; any other stored value matches neither branch.
		// AudioListener.volume mutes all audio, not only the music.
		if (PlayerPrefs.GetInt ("Sound")==1) {
            
            PlayerPrefs.SetInt ("Sound", 0);
			AudioListener.volume = 0f;
			GameObject.Find ("BGSound").GetComponent<AudioSource> ().Stop ();
			GameObject.Find ("Btn_Sound").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("off");
		}
		else if (PlayerPrefs.GetInt ("Sound") == 0){
			PlayerPrefs.SetInt ("Sound", 1);
			AudioListener.volume = 1f;
			GameObject.Find ("BGSound").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("Btn_Sound").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("on");
		}

	}
	#endregion

	private IEnumerator Splash (){
		splash.SetActive (true);
		// Listener volume is zero for the splash and set back to 1 afterwards; playing or stopping
		// the music is left to Start.
		AudioListener.volume = 0f;
		yield return new WaitForSeconds (3f);
		AudioListener.volume = 1f;
		splash.SetActive (false);
	
	}
private IEnumerator GoToTheGunSelection (){
		yield return new WaitForSeconds (3f);
		AdManager.Ads ();
        SceneManager.LoadScene ("GunSelection");
    }



}
