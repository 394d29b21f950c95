/*
 * Drives level events for the player object. It hides Boat2's children at start and ends the level
 * in a loss when FPSPlayer hit points reach 0 or a water trigger is touched. It shows the win
 * panel on a Finish trigger. Touching BoatTrigger plays the Boat2 animation with the FPS rig
 * hidden; seven seconds later BoatAnim moves the player, restores the rig, hides the boat and
 * activates Enemy2's children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    GameObject fpsRig;
    void Start ()
    {
        fpsRig = GameObject.Find("CF2-Realistic-FPS-Prefab-Rig");

        for (int i = 0; i < GameObject.Find("Boat2").transform.childCount; i++)
        {
            GameObject.Find("Boat2").transform.GetChild(i).gameObject.SetActive(false);
        }

    }

    void Update ()
    {
		// Hit points come from FPSPlayer on the same object; Lose is scheduled to run 2 seconds
		// after this check passes.
		if (this.gameObject.GetComponent<FPSPlayer> ().hitPoints <= 0) {
			Invoke("Lose", 2f);
		}
        
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("BoatTrigger"))
        {
            // The trigger is destroyed, so the boat sequence starts only once.
            Destroy(other.gameObject);
            Debug.Log("SolsalorBoat");
            GameObject.Find("Boat2").GetComponent<Animator>().enabled = true;
            // The rig stays hidden during the ride and is re-enabled in BoatAnim.
            fpsRig.SetActive(false);
            for (int i = 0; i < GameObject.Find("Boat2").transform.childCount; i++)
            {
                GameObject.Find("Boat2").transform.GetChild(i).gameObject.SetActive(true);
            }

            StartCoroutine(BoatAnim());
        }

        if (other.gameObject.tag == "isWater")
        {
            Invoke("Lose", 1f);
        }

        if (other.gameObject.tag == "Finish")
        {
            Win();
        }
    }

	void Win(){
		Debug.Log ("YouWin");
		// A time scale of 0 freezes scaled time, including WaitForSeconds and Invoke;
		// LevelSelection sets it back to 1.
		Time.timeScale = 0f;
		GameObject.Find ("Gameplay").GetComponent<Gameplay>().LevelSucessPanel.SetActive (true);

	}
					
	// If the Player lose the game, it send the Player 
	//to the defeat page, where he needs to choose between Play again or Return to the main menu
	void Lose(){
		Debug.Log ("YouLose");
		Time.timeScale = 0f;
		GameObject.Find ("Gameplay").GetComponent<Gameplay>().LevelFailedPanel.SetActive (true);
	}
    IEnumerator BoatAnim()
    {

        // Waits seven seconds in scaled time; the fixed position below is where the player is
        // placed after the ride.
        yield return new WaitForSeconds(7);
        this.gameObject.transform.position = new Vector3(651.78f, -18.01f, -181.06f);
        fpsRig.SetActive(true);
 
        // Enable AI
        GameObject.Find("Boat2").gameObject.SetActive(false);
        // Activating each child of Enemy2 brings that enemy group into play once the ride ends.
        for (int i = 0; i < GameObject.Find("Enemy2").transform.childCount; i++)
        {
            GameObject.Find("Enemy2").transform.GetChild(i).gameObject.SetActive(true);
        }
    }

}
