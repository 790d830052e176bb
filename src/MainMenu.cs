/*
 * Handles the main menu buttons: starting the game, showing and hiding settings, feedback mail,
 * store pages and screenshot sharing. Most handlers first play the attached AudioSource when
 * SoundBoolean reads 0, which is also what a missing key gives. Sharing runs as a coroutine
 * guarded by isProcessing, so a tap during a running share is ignored. It saves a screen capture
 * as a PNG under the persistent data path and, outside the editor, hands it to an Android send
 * intent. Escape quits the app.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {
    public GameObject settingpage;

    void Start()
    {
        settingpage.SetActive(false);
    }


    bool isProcessing = false;
    string shareText = "Download This Game";
    string gameLink = "Download the game on play store at \nhttps://play.google.com/store/apps/details?id=com.evdabex.MotoRace2&hl=en";
    string imageName = "MyPic";

    void Update()
    {

        // CHECK ANDROID'S BACK BUTTON

        if (Input.GetKeyDown(KeyCode.Escape))
        {

            Application.Quit();
            return;
        }
    }
    //this method is called when clicked our share button
    public void shareScreenshot()
    {
        if (isProcessing)
            return;
        StartCoroutine(ShareScreenshot());
    }

    System.Collections.IEnumerator ShareScreenshot()
    {

        isProcessing = true;

        // wait for graphics to render

        yield return new WaitForEndOfFrame();


        // ReadPixels needs the frame fully rendered, hence the wait above. It copies a fixed 1080
        // × 1080 area from the bottom-left corner of the screen, and Apply uploads it.
        Texture2D screenTexture = new Texture2D(1080, 1080, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, 1080, 1080), 0, 0);
        screenTexture.Apply();

        // The file is named by local date and time to the second, so two shares in the same second
        // write to the same path.
        string destination = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");

        Debug.Log(destination);
        System.IO.File.WriteAllBytes(destination, screenTexture.EncodeToPNG());
        // The PNG bytes are already on disk, so the texture can be freed before sharing.
        Destroy(screenTexture);
        if (!Application.isEditor)
        {
            // block to open the file and share it ------------START
            

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
           

            // Builds an ACTION_SEND intent carrying the image as a file URI stream, the share text
            // and link as extra text, and image/png as the type. It is then started from the
            // current Unity activity.
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText + "\n" + gameLink);
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            // ------------------------------------------------ END

            currentActivity.Call("startActivity", intentObject);
        }

        isProcessing = false;
    }







    public void StartGame()
    {
        if (PlayerPrefs.GetInt("SoundBoolean") == 0)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        Application.LoadLevel("World");
    }

    public void settingGame()
    {
        if (PlayerPrefs.GetInt("SoundBoolean") == 0)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        settingpage.SetActive(true);
    }

    public void settingBackGame()
    {
        if (PlayerPrefs.GetInt("SoundBoolean") == 0)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        settingpage.SetActive(false);
    }

    public void EmailUs()
    {
        if (PlayerPrefs.GetInt("SoundBoolean") == 0)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        string email = "evdabex@gmail.com";
        string  subject = MyEscapeURL("FEEDBACK/SUGGESTION");
        // The device model and OS are added so feedback arrives with device details.
        string body = MyEscapeURL("Please Enter your message here\n\n\n\n________\n\nPlease Do Not Modify This\n\nModel: " + SystemInfo.deviceModel + "\n\nOS: " + SystemInfo.operatingSystem + "\n\n________");
       
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }
      string MyEscapeURL(string url)
    {

        // EscapeURL encodes spaces as plus signs, which a mailto link would not turn back into
        // spaces, so they are rewritten as %20.
        return WWW.EscapeURL(url).Replace("+", "%20");

    }
    public void MoreGames()
    {
        if (PlayerPrefs.GetInt("SoundBoolean") == 0)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        Application.OpenURL("https://play.google.com/store/search?q=evdabex&hl=en");
    }

    public void RateUs()
    {
        if (PlayerPrefs.GetInt("SoundBoolean") == 0)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.evdabex.MotoRace2&hl=en");
    }
}
