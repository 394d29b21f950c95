/*
 * Builds the level select screen. Start resets the time scale and runs Set_Scene, which locks or
 * unlocks the buttons for levels 2 to 10 under "Levels" from PlayerPrefsXY flags. Choosing a level
 * stores it on GameManager, shows the loading panel and loads "Gameplay" after three seconds. Back
 * returns to gun selection the same way, with an ad call first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
	public GameObject loading;
	public int numLevel;
	private GameObject lockImage;

	void Start ()
	{
        // Player, PlayerHealth and timerscript set Time.timeScale to 0 on a win or loss, and that
        // value carries across scene loads, so it is set back to 1 here.
        Time.timeScale = 1f;
        StartCoroutine (Set_Scene ());
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            GameObject.Find("BGSound").GetComponent<AudioSource>().Stop();
        }
    }

	/// <summary>
	/// level is the number sent by the button. It is stored on GameManager before the Gameplay
	/// scene loads.
	/// </summary>
	public void levelToLoad (int level)
	{
		numLevel = level;
		// selected_Level on the GameManager instance is how the chosen number reaches the Gameplay
		// scene.
		GameManager.Instance.selected_Level = level;
		Debug.Log (GameManager.Instance.selected_Level);
		loading.SetActive (true);
		StartCoroutine (GoToTheGameplay ());
		
	}

	public void Back(){
		loading.SetActive (true);
		StartCoroutine (GoToTheGunSelection());	
	}
	private IEnumerator Set_Scene (){

		yield return new WaitForSeconds (0f);

		// GetBool defaults to true, so a level whose key was never saved counts as locked. The
		// child index is the level number minus one, so level2 is child 1. Level 1 (child 0) is
		// not touched and stays playable.
		if (PlayerPrefsXY.GetBool ("level2", true)){
			GameObject.Find("Levels").transform.GetChild(1).GetComponent<Button>().interactable = false;
		}
		if (PlayerPrefsXY.GetBool ("level3", true)){
			GameObject.Find("Levels").transform.GetChild(2).GetComponent<Button>().interactable = false;
		}
		if (PlayerPrefsXY.GetBool ("level4", true)){
			GameObject.Find("Levels").transform.GetChild(3).GetComponent<Button>().interactable = false;
		}
		if (PlayerPrefsXY.GetBool ("level5", true)){
			GameObject.Find("Levels").transform.GetChild(4).GetComponent<Button>().interactable = false;
		}
		if (PlayerPrefsXY.GetBool ("level6", true)){
			GameObject.Find("Levels").transform.GetChild(5).GetComponent<Button>().interactable = false;
		}
		if (PlayerPrefsXY.GetBool ("level7", true)){
			GameObject.Find("Levels").transform.GetChild(6).GetComponent<Button>().interactable = false;
		}
		if (PlayerPrefsXY.GetBool ("level8", true)){
			GameObject.Find("Levels").transform.GetChild(7).GetComponent<Button>().interactable = false;
		}
		if (PlayerPrefsXY.GetBool ("level9", true)){
			GameObject.Find("Levels").transform.GetChild(8).GetComponent<Button>().interactable = false;
		}
		if (PlayerPrefsXY.GetBool ("level10", true)){
			GameObject.Find("Levels").transform.GetChild(9).GetComponent<Button>().interactable = false;
		}


		// In this second pass, each flag saved as false re-enables its button and hides its lock
		// image through lockCheck. Both passes read the same key, so each button ends either
		// locked or unlocked.
		if (!PlayerPrefsXY.GetBool ("level2", true)){
			lockCheck (2);
			GameObject.Find("Levels").transform.GetChild(1).GetComponent<Button>().interactable = true;
		}
		if (!PlayerPrefsXY.GetBool ("level3", true)){
			lockCheck (3);
			GameObject.Find("Levels").transform.GetChild(2).GetComponent<Button>().interactable = true;
		}
		if (!PlayerPrefsXY.GetBool ("level4", true)){
			lockCheck (4);
			GameObject.Find("Levels").transform.GetChild(3).GetComponent<Button>().interactable = true;
		}
		if (!PlayerPrefsXY.GetBool ("level5", true)){
			lockCheck (5);
			GameObject.Find("Levels").transform.GetChild(4).GetComponent<Button>().interactable = true;
		}
		if (!PlayerPrefsXY.GetBool ("level6", true)){
			lockCheck (6);
			GameObject.Find("Levels").transform.GetChild(5).GetComponent<Button>().interactable = true;
		}
		if (!PlayerPrefsXY.GetBool ("level7", true)){
			lockCheck (7);
			GameObject.Find("Levels").transform.GetChild(6).GetComponent<Button>().interactable = true;
		}
		if (!PlayerPrefsXY.GetBool ("level8", true)){
			lockCheck (8);
			GameObject.Find("Levels").transform.GetChild(7).GetComponent<Button>().interactable = true;
		}
		if (!PlayerPrefsXY.GetBool ("level9", true)){
			lockCheck (9);
			GameObject.Find("Levels").transform.GetChild(8).GetComponent<Button>().interactable = true;
		}

		if (!PlayerPrefsXY.GetBool ("level10", true)){
			lockCheck (10);
			GameObject.Find("Levels").transform.GetChild(9).GetComponent<Button>().interactable = true;
		}

		yield return new WaitForSeconds (0.3f);

	}

	public void lockCheck (int i){
		// i is the level number counted from 1: child i-1 of "Levels" is its button, and that
		// button's first child is the lock overlay. Example: lockCheck(3) hides child 0 of Levels
		// child 2.
		lockImage = GameObject.Find("Levels").transform.GetChild(i - 1).GetChild(0).gameObject;
		lockImage.SetActive (false);
	}

	private IEnumerator GoToTheGameplay (){
		// Unlike the other transitions, this path loads the scene without calling AdManager.Ads.
		yield return new WaitForSeconds (3f);
		SceneManager.LoadScene ("Gameplay");
	
	}

	private IEnumerator GoToTheGunSelection (){
		yield return new WaitForSeconds (3f);
		AdManager.Ads ();
        SceneManager.LoadScene ("GunSelection");

	}








}
