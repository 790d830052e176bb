using UnityEngine;
using UnityEngine.UI;

public class MainLevel : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Escape is the Android back button. Here it quits the app.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

    }

    public void BackLevel()
    {
        // The click sound plays only when SoundBoolean is 0.
        if (PlayerPrefs.GetInt("SoundBoolean") == 0)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        Application.LoadLevel("MainMenu");
    }
}
