/*
 * Runs the gun shop screen. On start it reads saved purchase flags from PlayerPrefs and hides the
 * lock overlay of each owned gun's panel under "GunDetails", and each frame it shows the cash
 * total. Buy methods deduct a fixed price from "TotalCash" only when the balance covers it, save a
 * purchase flag, hide that gun's lock and show the play button. Select methods set the static
 * selectedGun index, hide every panel through closeAllGuns and show the chosen one, enabling play
 * only if the gun is owned. Play and Back show the loading panel and switch scenes after three
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GunSelection : MonoBehaviour
{
    private Text cash;

    public GameObject playButton;
    /// <summary>
    /// Static, so the value survives the scene change to level selection. It matches the child
    /// order under "GunDetails": 0 pistol, 1 AK47, 2 M4, 3 MP5, 4 shotgun, 5 sniper.
    /// </summary>
    public static int selectedGun;
    public GameObject loading;
    void Start()
    {
        // Child 0 is the pistol panel, shown on entry; the pistol has no purchase flag.
        GameObject.Find("GunDetails").transform.GetChild(0).gameObject.SetActive(true);

        // PlayerPrefs.GetInt returns 0 for a missing key, so a gun never bought keeps its lock
        // overlay (child 0 of its panel) visible.
        if (PlayerPrefs.GetInt("BuyAk47") == 1)
        {
            GameObject.Find("GunDetails").transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("BuyM4") == 1)
        {
            GameObject.Find("GunDetails").transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("BuyMP5") == 1)
        {
            GameObject.Find("GunDetails").transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("BuyShotgun") == 1)
        {
            GameObject.Find("GunDetails").transform.GetChild(4).transform.GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("BuySniper") == 1)
        {
            GameObject.Find("GunDetails").transform.GetChild(5).transform.GetChild(0).gameObject.SetActive(false);
        }
        // Assigned here because Update writes to it every frame, and Start runs before the first
        // Update.
        cash = GameObject.Find("CashText").GetComponent<Text>();

        // A saved Sound of 0 means muted, so the background music carried into this scene is
        // stopped.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            GameObject.Find("BGSound").GetComponent<AudioSource>().Stop();
        }
    }


    void Update()
    {
        // Re-read every frame, so a purchase shows the new balance with no extra refresh call.
        cash.text = "" + PlayerPrefs.GetInt("TotalCash");
    }

    public void BuyAk47()
    {
        // The check uses >=, so an exact balance is enough: 60 cash buys the AK47 and leaves 0.
        if (PlayerPrefs.GetInt("TotalCash") >= 60)
        {
            // Reads the balance again for the subtraction. Example: 100 cash minus 60 stores 40.
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 60);
            PlayerPrefs.SetInt("BuyAk47", 1);
            GameObject.Find("GunDetails").transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(false);
            playButton.SetActive(true);
        }
    }

    public void BuyM4()
    {
        Debug.Log("M4");
        // Same pattern as BuyAk47 with a price of 90 and panel child 2.
        if (PlayerPrefs.GetInt("TotalCash") >= 90)
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 90);
            PlayerPrefs.SetInt("BuyM4", 1);
            GameObject.Find("GunDetails").transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(false);
            playButton.SetActive(true);
        }
    }

    public void BuyMP5()
    {
        Debug.Log("MP5");
        if (PlayerPrefs.GetInt("TotalCash") >= 130)
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 130);
            PlayerPrefs.SetInt("BuyMP5", 1);
            GameObject.Find("GunDetails").transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(false);
            playButton.SetActive(true);
        }
    }

    public void BuyShotgun()
    {
        Debug.Log("Shotgun");
        if (PlayerPrefs.GetInt("TotalCash") >= 160)
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 160);
            PlayerPrefs.SetInt("BuyShotgun", 1);
            GameObject.Find("GunDetails").transform.GetChild(4).transform.GetChild(0).gameObject.SetActive(false);
            playButton.SetActive(true);
        }
    }

    public void BuySniper()
    {
        Debug.Log("Sniper");
        // The sniper is the highest price of the five, at 250.
        if (PlayerPrefs.GetInt("TotalCash") >= 250)
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 250);
            PlayerPrefs.SetInt("BuySniper", 1);
            GameObject.Find("GunDetails").transform.GetChild(5).transform.GetChild(0).gameObject.SetActive(false);
            playButton.SetActive(true);
        }
    }

    public void Pistol()
    {
        selectedGun = 0;
        closeAllGuns();
        // The pistol needs no purchase, so play is enabled without a flag check.
        playButton.SetActive(true);
        GameObject.Find("GunDetails").transform.GetChild(0).gameObject.SetActive(true);

    }
    public void Ak47()
    {
        selectedGun = 1;
        closeAllGuns();
        // The panel is shown before ownership is checked, so an unowned gun still displays, with
        // its lock overlay.
        GameObject.Find("GunDetails").transform.GetChild(1).gameObject.SetActive(true);
        // Owned guns enable play; unowned ones hide it, so selecting a locked gun removes the way
        // forward until it is bought.
        if (PlayerPrefs.GetInt("BuyAk47") == 1)
        {
            playButton.SetActive(true);
        }
        else
        {
            playButton.SetActive(false);
        }
    }
    public void M4()
    {
        selectedGun = 2;
        closeAllGuns();
        GameObject.Find("GunDetails").transform.GetChild(2).gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("BuyM4") == 1)
        {
            playButton.SetActive(true);
        }
        else
        {
            playButton.SetActive(false);
        }
    }
    public void MP5()
    {
        selectedGun = 3;
        closeAllGuns();
        GameObject.Find("GunDetails").transform.GetChild(3).gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("BuyMP5") == 1)
        {
            playButton.SetActive(true);
        }
        else
        {
            playButton.SetActive(false);
        }
    }
    public void Shotgun()
    {
        selectedGun = 4;
        closeAllGuns();
        GameObject.Find("GunDetails").transform.GetChild(4).gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("BuyShotgun") == 1)
        {
            playButton.SetActive(true);
        }
        else
        {
            playButton.SetActive(false);
        }
    }
    public void Sniper()
    {
        selectedGun = 5;
        closeAllGuns();
        GameObject.Find("GunDetails").transform.GetChild(5).gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("BuySniper") == 1)
        {
            playButton.SetActive(true);
        }
        else
        {
            playButton.SetActive(false);
        }
    }

    public void Play()
    {
		// The loading panel covers the three-second wait in the coroutine before the scene
		// changes.
		loading.SetActive (true);
		StartCoroutine (GoToTheLevelSelection());
    }

    public void Back(){
		loading.SetActive (true);
		StartCoroutine (GoToTheMainMenu());	
	}
    
    public void closeAllGuns()
    {
        // Goes over every child of "GunDetails", so a new panel is hidden without changes here;
        // the object is looked up again on each pass.
        for (int i = 0; i < GameObject.Find("GunDetails").transform.childCount; i++)
        {
            GameObject.Find("GunDetails").transform.GetChild(i).gameObject.SetActive(false);
        }
    }
	private IEnumerator GoToTheLevelSelection (){
		// After the delay, AdManager.Ads is called before the level selection scene loads.
		yield return new WaitForSeconds (3f);
		AdManager.Ads ();
		SceneManager.LoadScene ("LevelSelection");
	
	}

	private IEnumerator GoToTheMainMenu (){
		yield return new WaitForSeconds (3f);
		AdManager.Ads ();
		SceneManager.LoadScene ("MainMenu");

	}
    





}
