using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Loads MainMenu on the first frame. The visible splash comes from MainMenu's own
        // coroutine.
        SceneManager.LoadScene("MainMenu");
    }
}
