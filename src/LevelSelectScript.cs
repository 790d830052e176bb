/*
 * Runs the world level-select scene. It shows earned star images, unlocks level buttons and the
 * second pack from PlayerPrefs, and loads a chosen level with a progress display. Start runs
 * CheckLockedLevels for each world while the loaded scene is named World. Selectlevel starts
 * LoadNewScene, which waits three seconds, then loads the scene named Level plus the given string
 * asynchronously and updates the text and bar each frame. Escape quits the app.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class LevelSelectScript : MonoBehaviour {
    private int worldIndex;
    private int levelIndex;
    private int stars;
	public GameObject[] levelScreens;
	public GameObject World2;
    private bool loadScene;
    public GameObject LevelStage;
    public GameObject LevelPack1;
    public GameObject LevelPack2;
    public GameObject BackButton;
    public GameObject HomeButton;

    [SerializeField]
    private int scene;
    [SerializeField]
    public Text loadingText;
    public GameObject background, ptext , progressBar;
    private int loadProgress = 0;

    public string levelToLoad;
    public GameObject Arrow1;
    public GameObject Arrow2;

    void Start()
    {
        HomeButton.gameObject.SetActive(true);
        for (int i = 1; i <= LockLevel.worlds; i++)
        {
            if (Application.loadedLevelName == "World")
            {
                worldIndex = i;
                CheckLockedLevels();   
            }
        }
    }

    public void HideLevelScreens()
    {
        // levelScreens needs at least two entries.
        for (int i = 0; i < 2; i++)
        {
            if (levelScreens[i].activeInHierarchy)
            {
                levelScreens[i].SetActive(false);
            }

        }
    }

    public void Selectlevel(string levelToLoad)
    {
        // A missing SoundBoolean key reads as 0, so the click sound plays by default.
        if(PlayerPrefs.GetInt("SoundBoolean") == 0)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        loadScene = true;
        loadingText.text = "Loading...";
        StartCoroutine(LoadNewScene(levelToLoad));

        // This block runs once per click, right after the coroutine starts. It shows the bar at
        // the current loadProgress, which is 0 on first use, and LoadNewScene does the later
        // updates.
        if (loadScene)
        {
            background.SetActive(true);
            ptext.SetActive(true);
            progressBar.SetActive(true);
            progressBar.transform.localScale = new Vector3(progressBar.transform.localScale.x, loadProgress, progressBar.transform.localScale.z);
            ptext.GetComponent<Text>().text = "Loading... " + loadProgress + "%";
            loadingText.color = new Color(loadingText.color.r, loadingText.color.g, loadingText.color.b, Mathf.PingPong(Time.time, 1));
        }
    }

    private IEnumerator LoadNewScene(string worldLevel)
    {
        yield return new WaitForSeconds(3);
            // Passing "5" loads the scene Level5.
            AsyncOperation async = Application.LoadLevelAsync("Level" + worldLevel);
            while (!async.isDone)
            {
                // Truncates to a whole percent: a progress of 0.9 shows 90%, while the bar's y
                // scale takes the raw 0–1 value.
                loadProgress = (int)(async.progress * 100);
                ptext.GetComponent<Text>().text = "Loading... " + loadProgress + "%";
                progressBar.transform.localScale = new Vector3(progressBar.transform.localScale.x, async.progress, progressBar.transform.localScale.z);
                yield return null;
            }        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }


    void CheckLockedLevels()
    {
        // Covers levels 1 to 17 for the stars and levels 2 to 18 for unlocking, so level 1 is
        // never locked here.
        for (int j = 1; j < LockLevel.levels; j++)
        {
            // World 1, level 3 with 2 stars reads key level1:3stars and enables the object named
            // 3star2. A missing key gives 0, which selects 3star0.
            stars = PlayerPrefs.GetInt("level" + worldIndex.ToString() + ":" + j.ToString() + "stars");
            levelIndex = j+1;
            GameObject.Find(j + "star" + stars).GetComponent<Image>().enabled = true;
            Debug.Log(j + "star" + stars);

            // GameObject.Find only finds active objects, so LockedLevelN and LevelN must be active
            // in the scene when this runs.
            if (PlayerPrefs.GetInt("level" + worldIndex.ToString() + "." + levelIndex.ToString()) == 1)
            {
                GameObject.Find("LockedLevel" + levelIndex).SetActive(false);
               GameObject.Find("Level" + levelIndex).GetComponent<Button>().interactable = true;
            }

            Debug.Log("Pack22"+PlayerPrefs.GetInt("level" + 2));
            // Pack2 opens once level 5 of world 1 is unlocked.
            if(PlayerPrefs.GetInt("level1.5") == 1)
            {
                GameObject.Find("Pack2").GetComponent<Button>().interactable = true;
                Debug.Log("Pack2On");
            }

            Debug.Log("Pack2pack2");

        }
        HideLevelScreens();
    }

    public void BackLevel()
    {
        LevelStage.gameObject.SetActive(true);
        LevelPack1.gameObject.SetActive(false);
        LevelPack2.gameObject.SetActive(false);
        BackButton.gameObject.SetActive(false);
        HomeButton.gameObject.SetActive(true);
        Arrow1.gameObject.SetActive(true);
        Arrow2.gameObject.SetActive(true);
    }


    public void HomeGo()
    {
        Application.LoadLevel("MainMenu");
    }
}
