/*
 * Runs the startup sequence: copies Inspector flags into static fields other classes read,
 * optionally wipes saved data, counts sessions, starts cloud initialization (which leads to
 * SaveLoad.binaryLoad) and starts a version request. Ten seconds later loadGame picks the next
 * scene: a push-notification target, the update panel when the request reported a new version, the
 * cinematic on the first session, or the main menu. The panel's buttons open the store, continue,
 * or skip that version for later checks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SimpleJSON;

public class VersionCheck : MonoBehaviour
{
    public string currentVersion = "1.0";
    /// <summary>
    /// Copied into the static gameVersion in Start.
    /// </summary>
    public string currentVersionNo = "10";
    private string updateVersion;
    private string description;
    private string url;
    public bool debugBuild;
    /// <summary>
    /// The static flags are only ever set to true here, copied from the matching Inspector bools in
    /// Start.
    /// </summary>
    public static bool isDebugBuild;
    public bool restartGame;

    public static bool bazaarRelease;
    public bool bazaarApp;

    public static bool demoRelease;
    public bool demo;

    public static string gameVersion;
    public static string KEY_NEW_VERSION_AVAILIBLE = "NewVersionAvailible";
    public static string KEY_SKIP_VERSION = "SkipVersion";

    public GameObject newVersionPanel;
    public Text updateDescriptionText;

    /// <summary>
    /// Number of levels walked by SaveLoad's cloud load loop and by the debug seeding in Start.
    /// </summary>
    public static int levelCount = 60;

    /// <summary>
    /// Starts true and is cleared only by a successful response; while true, loadGame ignores the
    /// stored new-version flag.
    /// </summary>
    private bool connectionError = true;

    // Use this for initialization
    void Start () {
        Resources.UnloadUnusedAssets();
        gameVersion = currentVersionNo;
        if (restartGame)
        {
            // Wipes all local prefs and cloud data, then adjustHeart(5) takes hearts to at least 5
            // and marks them full, as any count from 0 up plus 5 reaches the cap.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.DeleteKey("DayOfYear");
            PlayerPrefs.DeleteKey("DayCounter");
            SaveLoad.delete();
            SaveLoad.adjustHeart(5);
        
        }

        // sessionCount is 1 on the first launch and grows by one per Start; loadGame and the panel
        // buttons use 1 to pick the cinematic.
        if (!PlayerPrefs.HasKey("sessionCount"))
        {
            PlayerPrefs.SetInt("sessionCount",1);
        }
        else
        {
            int sessionCount = PlayerPrefs.GetInt("sessionCount");
            print("Session count: " + (sessionCount + 1));
            PlayerPrefs.SetInt("sessionCount", sessionCount + 1);
        }

        if (debugBuild)
        {
            isDebugBuild = true;
            // Debug builds seed 0 score and 0 stars for levels 1 to levelCount that have no score
            // key, keeping existing ones.
            for (int i = 0; i < levelCount; i++)
            {
                if(!PlayerPrefs.HasKey("Level"+(i+1)+"_highscore"))
                {
                    PlayerPrefs.SetInt("Level" + (i+1) + "_highscore", 0);
                    PlayerPrefs.SetInt("Level"+ (i+1) + "_stars", 0);
                }
            }

        }

        if(bazaarApp)
        {
            bazaarRelease = true;
        }

        if(demo)
        {
            demoRelease = true;
        }

        if (!PlayerPrefs.HasKey(KEY_NEW_VERSION_AVAILIBLE))
        {
            PlayerPrefs.SetInt(KEY_NEW_VERSION_AVAILIBLE, 0);
        }

        if (!PlayerPrefs.HasKey(KEY_SKIP_VERSION))
        {
            PlayerPrefs.SetString(KEY_SKIP_VERSION, "1.0");
        }

        // Subscribed before Initialize so the completion event, which triggers the cloud load, is
        // not missed.
        Trollpants.CloudOnce.Cloud.OnInitializeComplete += onCloudInitialized;
        Trollpants.CloudOnce.Cloud.Initialize(true, true, false);
        Check();

        // The scene switch waits a fixed 10 s whatever the state of the cloud load or the version
        // request.
        Invoke("loadGame", 10f);

    }

    void onCloudInitialized()
    {
        print("eX/ cloudonce initialized...");
        // Stores the cloud player ID when it differs from the last one seen.
        if (PlayerPrefs.GetString("lastPlayerID") != Trollpants.CloudOnce.Cloud.PlayerID)
        {
            PlayerPrefs.SetString("lastPlayerID", Trollpants.CloudOnce.Cloud.PlayerID);
        }

        SaveLoad.binaryLoad();
    }


    public void loadGame()
    {

        // A pending push-notification scene takes precedence over the version check.
        if (!InitializePushNotifcations.gotoOtherScene)
        {
            if (PlayerPrefs.GetInt(KEY_NEW_VERSION_AVAILIBLE) == 0 || connectionError)
            {
                print("session Count: " + PlayerPrefs.GetInt("sessionCount"));
                if (PlayerPrefs.GetInt("sessionCount") == 1 && !bazaarRelease)
                {
                    SceneManager.LoadScene("Cinematic");
                }
                else
                {
                    SceneManager.LoadScene("Main");
                }
            }
            else
            {
                newVersionPanel.SetActive(true);
            }
                
        }
        else
        {
            SceneManager.LoadScene(InitializePushNotifcations.otherSceneName);
        }
    }

    public void gotoStore()
    {
        if(bazaarApp)
        {
            // Builds an Android VIEW intent for a fixed store URI, limits it to one store package
            // and starts it from Unity's current activity.
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
            intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "bazaar://details?id=com.alnovo.ringmaniafarsi"));
            intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
        else
        {
            // Other builds open a store URL for Android or iOS; on any other platform nothing
            // happens.
            if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL("market://details?id=com.zalderex.ringmania");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_STORE_ID");
            }
        }
    }


    public void remaindMeLater()
    {
        newVersionPanel.SetActive(false);
        print("session Count: " + PlayerPrefs.GetInt("sessionCount"));
        if (PlayerPrefs.GetInt("sessionCount") == 1 && !bazaarRelease)
        {
            SceneManager.LoadScene("Cinematic");
        }
        else
        {
            SceneManager.LoadScene("Main");
        }
    }

    public void skipThisVersion()
    {
        // Storing the offered version makes the check in WaitForRequest treat that version as not
        // new on later launches.
        PlayerPrefs.SetString(KEY_SKIP_VERSION, updateVersion);
        newVersionPanel.SetActive(false);
        print("session Count: " + PlayerPrefs.GetInt("sessionCount"));
        if (PlayerPrefs.GetInt("sessionCount") == 1 && !bazaarRelease)
        {
            SceneManager.LoadScene("Cinematic");
        }
        else
        {
            SceneManager.LoadScene("Main");
        }
    }

    WWW Check()
    {
        string link = string.Empty;
        // The endpoint depends on the build flags and platform; on a platform matched by none,
        // link stays empty.
        if(bazaarApp)
        {
            if(!demo)
            {
                link = "getVersionFarsi.php";
            }
            else
            {
                link = "getVersionDemo.php";
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            link = "getVersion.php";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            link = "getVersionAndroid.php";
        }

        WWW www = new WWW("http://alnovo.example/WebService/RingMania/" + link);
        StartCoroutine(WaitForRequest(www));
        
        return www;
    }

    IEnumerator WaitForRequest(WWW www)
    {
        // Yielding the WWW suspends the coroutine until the request completes.
        yield return www;

        // check for errors
        if (www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.text);
            connectionError = false;
            // Drops the first and last characters, so a body wrapping one object, such as [{...}],
            // parses as that object.
            string jStr = www.text.Substring(1, www.text.Length - 2);
            JSONNode json = JSON.Parse(jStr);


            updateVersion = json["Version"].Value;
            description = json["Description"].Value;
            url = json["URL"].Value;

            print(updateVersion + " - " + description + " - " + url);

            // Any different string counts as new, not only a higher one; a version the player
            // chose to skip is ignored.
            if(currentVersion != updateVersion && PlayerPrefs.GetString(KEY_SKIP_VERSION) != updateVersion)
            {
                print("New Version Availible...");
                PlayerPrefs.SetInt(KEY_NEW_VERSION_AVAILIBLE,1);
                updateDescriptionText.text = description;
            }
            else
            {
                PlayerPrefs.SetInt(KEY_NEW_VERSION_AVAILIBLE, 0);
            }

        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }

    WWW getJson()
    {
        // Posts two form fields and only logs the username from the reply.
        WWWForm form = new WWWForm();
        form.AddField("userID", "player@mail.example");
        form.AddField("userPass", "YOUR_PASSWORD");

        WWW www = new WWW("http://alnovo.example/WebService/getData.php", form);
        StartCoroutine(WaitForRequestJson(www));

        return www;
    }

    IEnumerator WaitForRequestJson(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.text);

            string jStr = www.text.Substring(1, www.text.Length - 2);
            print(jStr);

            JSONNode json = JSON.Parse(jStr);


            var username = json["username"].Value;
            print(username);
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }
}
