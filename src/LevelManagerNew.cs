/*
 * Sets up a level-select screen of 15 buttons from the PlayerPrefs keys level1 to level15, where 1
 * means unlocked and 0 locked. On start, checkLevels creates any missing key, unlocking only
 * level1 and level11 by default. It then sets each button's interactable state from its key, and
 * enables World2 or World3 once level10 or level20 holds 1. unlockalllevels forces every key to 1,
 * clearAll wipes all saved PlayerPrefs, and both unlock passes end by hiding the level screens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManagerNew : MonoBehaviour {
	
    public GameObject World2;
    public GameObject World3;
    public GameObject[] levelScreens;
    public GameObject[] buttons;
   
    void Start()
    {

        checkLevels();
       
    }

    public void HideLevelScreens()
    {
        // levelScreens needs at least three entries, and only the first three are touched.
        for (int i = 0; i < 3; i++)
        {
            if (levelScreens[i].activeInHierarchy)
            {
                levelScreens[i].SetActive(false);
            }

        }
    }

    void clearAll()
    {
        // Deletes every PlayerPrefs key, not just level keys, including SoundBoolean, which the
        // menu scripts read.
        PlayerPrefs.DeleteAll();
    }
    /// <summary>
    /// Sets every level key to 1, also a key already saved as 0, and enables its button.
    /// </summary>
    void unlockalllevels()
    {
        // buttons[i - 1] maps key levelN to the Nth button, so buttons needs at least 15 entries.
        for (int i = 1; i <= 15; i++)
        {

            Debug.Log("I ka value is " + i);
            if (PlayerPrefs.HasKey("level"+i))
            {
                Debug.Log("Key found at " + i + " and key is " + PlayerPrefs.GetInt("level" + i));
                PlayerPrefs.SetInt("level" + i, 1);
            }
            else
            {
                    PlayerPrefs.SetInt("level" + i, 1);
                Debug.Log("Key created");

                Debug.Log("key value for level" + i + " is " + PlayerPrefs.GetInt("level" + i));
            }
            // Every key was just set to 1, so this branch always enables the button.
            if (PlayerPrefs.GetInt("level" + i) ==0)
            {
                buttons[i-1].GetComponent<Button>().interactable = false;
            }
            else if (PlayerPrefs.GetInt("level" + i) == 1)
            {
                buttons[i - 1].GetComponent<Button>().interactable = true;
            }
            World2.GetComponent<Button>().interactable = true;
            World3.GetComponent<Button>().interactable = true;
        }



        HideLevelScreens();
    }
    void checkLevels()
    {
        for (int i =1;i<= 15; i++)
        {
            Debug.Log("I ka value is " + i);
            if (PlayerPrefs.HasKey("level" + i))
            {
                Debug.Log("Key found at " + i + " and key is " + PlayerPrefs.GetInt("level" + i));

            }
            else
            {

                if (i==1 || i==11 || i ==21)
                {
                    PlayerPrefs.SetInt("level" + i, 1);
                }
                else
                {
                    PlayerPrefs.SetInt("level" + i, 0);
                }
                Debug.Log("Key created");

                Debug.Log("key value for level"+i+ " is " + PlayerPrefs.GetInt("level" + i));
            }
            if (PlayerPrefs.GetInt("level" + i) ==0)
            {
                buttons[i-1].GetComponent<Button>().interactable = false;
            }
            else if (PlayerPrefs.GetInt("level" + i) == 1)
            {
                buttons[i - 1].GetComponent<Button>().interactable = true;
            }
             // A world button is only ever switched on here, never off, so one already
             // interactable in the scene stays that way.
             if(PlayerPrefs.GetInt("level" + 10) == 1)
            {
                World2.GetComponent<Button>().interactable = true;
               
            }
            if (PlayerPrefs.GetInt("level" + 20) == 1)
            {
                
                World3.GetComponent<Button>().interactable = true;
            }



        }
        HideLevelScreens();
    }


}
