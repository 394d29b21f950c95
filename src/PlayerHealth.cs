/*
 * Copies FPSPlayer hit points into the "FillBar" image every frame as a fill from 0 to 1, and
 * shows the failed panel when health drops to 1 or less. Touching a "Usable" object destroys it
 * and adds 30 hit points.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class PlayerHealth : MonoBehaviour
{
    GameObject healthBar;

    public float currentHealth;
    public float maxHealth;
    // Start is called before the first frame update
    void Start()
    {
        healthBar = GameObject.Find("FillBar");
    }

    // Update is called once per frame
    void Update()
    {
        currentHealth = gameObject.GetComponent<FPSPlayer>().hitPoints;
        // maxHealth is set in the Inspector. Example: 50 hit points of 100 gives a fill of 0.5.
        healthBar.GetComponent<Image>().fillAmount = currentHealth / maxHealth;

        // The threshold here is 1, while Player checks for 0, so this loss check can fire first.
        if(currentHealth <= 1)
        {
            Invoke ("Lose", 1f);
        }
    }
        public GameObject healthPrefab;
    
    	void Lose(){
		Debug.Log ("YouLose");
		Time.timeScale = 0f;
		GameObject.Find ("Gameplay").GetComponent<Gameplay>().LevelFailedPanel.SetActive (true);
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Usable")
        {
            Destroy(other.gameObject);
            // Adds 30 directly to FPSPlayer; the bar shows the change on the next Update.
            gameObject.GetComponent<FPSPlayer>().hitPoints += 30f;
        }
    }
}
