/*
 * Counts down from the Inspector value of time while Gameplay.timerIsOn is true and shows the
 * remainder as mm:ss in timetext. Once the time runs out, it shows the failed panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class timerscript : MonoBehaviour
{
    public Text timetext;
    public float time;
    private Gameplay gameplay;
    
    
   
    // Start is called before the first frame update
    void Start()
    {
        gameplay = FindObjectOfType<Gameplay>();

    }

    // Update is called once per frame
    void Update()
    {
        

        if (gameplay.timerIsOn == true)
        {
            time -= Time.deltaTime;

            // The cast truncates. Example: 125.7 seconds gives 2 minutes and 5 seconds, shown as
            // "02:05".
            int minutes = (int)time / 60;
            int seconds = (int)time % 60;

            // The label stops updating at zero, so it keeps the last positive reading.
            if (time > 0)
            {
                timetext.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }
            else
            {
                // Lose runs 2 seconds later in scaled time and then sets the time scale to 0.
                Invoke("Lose", 2);
            }
        }


    }

         void Lose()
    {
        Debug.Log("YouLose");
        Time.timeScale = 0f;
        GameObject.Find("Gameplay").GetComponent<Gameplay>().LevelFailedPanel.SetActive(true);
    }
}
