/*
 * Shows the logo scene for 1.2 seconds, logging the time before and after, then loads MainMenu.
 */
using UnityEngine;
using System.Collections;

public class LogoShow : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(LoadMainMenuAfterDelay());
	}
    IEnumerator LoadMainMenuAfterDelay()
    {

        print(Time.time);

        yield return new WaitForSeconds(1.2f);

        print(Time.time);
        Application.LoadLevel("MainMenu");
    }

}
