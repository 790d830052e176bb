/*
 * Lets the player pick a character and keeps the choice in the SelectedChar preference. Start
 * reads a saved choice, or stores 1 as the default. SelectPlayer records a pick and enables the
 * continue button. continueGame shows the matching character object, hides the selection panel,
 * shows the title and saves the choice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerSelection : MonoBehaviour {
    public Button continueButton;
    public GameObject panel,propelman,jenny,title;
    private int SelectedPlayer;
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.HasKey("SelectedChar"))
        {
            SelectedPlayer = PlayerPrefs.GetInt("SelectedChar");
        }
        else
        {
            PlayerPrefs.SetInt("SelectedChar", 1);
            PlayerPrefs.Save();
        }
    }

    public void SelectPlayer(int selectedPlayer)  // 1 = proipelman 2= jenny
    {
        Debug.Log("selected Player is: "+selectedPlayer);
        SelectedPlayer = selectedPlayer;
        Debug.Log("SP " + SelectedPlayer);
        continueButton.GetComponent<Button>().interactable = true;
    }
    public void continueGame()
    {
        Debug.Log("CG " + SelectedPlayer);
        // Any value other than 1 or 2 leaves both character objects as they were.
        if (SelectedPlayer ==1)
        {
            propelman.SetActive(true);
            jenny.SetActive(false);
        }
        else if (SelectedPlayer== 2)
        {
            jenny.SetActive(true);
            propelman.SetActive(false);
        }
        panel.SetActive(false);
        title.SetActive(true);

        PlayerPrefs.SetInt("SelectedChar", SelectedPlayer);
        PlayerPrefs.Save();
        PlayerPrefs.GetInt("SC SelectedChar");
    }
}
