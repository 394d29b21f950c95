using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On the object named "Gameplay". Player, PlayerHealth and timerscript show its panels, and the
/// defeat page's buttons call PlayAgain and MainMenu.
/// </summary>
public class Gameplay : MonoBehaviour
{
	public GameObject LevelSucessPanel;
	public GameObject LevelFailedPanel;
	public bool timerIsOn;

	public void PlayAgain(){
		// The win and lose panels stopped time.
		Time.timeScale = 1f;
		SceneManager.LoadScene ("Gameplay");
	}

	// MainMenu's Start sets the time scale back to 1.
	public void MainMenu(){
		SceneManager.LoadScene ("MainMenu");
	}
}
