/*
 * Keeps one game object alive across scene loads, and on the first launch seeds PlayerPrefs with
 * each level's time limit and lock flag. Awake destroys any later copy and keeps the first one.
 * Start checks a marker key so the defaults are written only when that key is absent and do not
 * overwrite saved progress. OnDestroy clears the static reference so a new instance can take its
 * place.
 */
using UnityEngine;

public class GlobalGameObject : MonoBehaviour
{

    static GlobalGameObject instance = null;
    private void Awake()
    {
        if (instance)
        {
            // The duplicate is removed at once, so its Start never runs and only the surviving
            // instance can seed the prefs.
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {

        if (PlayerPrefs.HasKey("settingsDone12215"))
        {
            Debug.Log("yes");
        }

        else
        {
            // The marker is written first, so every later launch takes the branch above; its
            // stored value is not read here.
            PlayerPrefs.SetInt("settingsDone12215", 2000);

            // Limits are in seconds, and ScriptManager shows them as minutes and seconds; 300
            // appears as 5:0.
            float longTime = 300;
            float shortTime = 200;
            float mediumTime = 250;

            PlayerPrefs.SetFloat("level1Time", longTime);
            PlayerPrefs.SetFloat("level2Time", longTime);

            PlayerPrefs.SetFloat("level3Time", mediumTime);
            PlayerPrefs.SetFloat("level4Time", shortTime);
            PlayerPrefs.SetFloat("level5Time", longTime);

            PlayerPrefs.SetFloat("level6Time", mediumTime);
            PlayerPrefs.SetFloat("level7Time", longTime);

            PlayerPrefs.SetFloat("level8Time", mediumTime);
            PlayerPrefs.SetFloat("level9Time", mediumTime);
            PlayerPrefs.SetFloat("level10Time", shortTime);

            // Only level 1 starts unlocked; ScriptManager sets the next level's flag to 1 when a
            // level is won.
            PlayerPrefs.SetInt("Level1Lock", 1);
            PlayerPrefs.SetInt("Level2Lock", 0);
            PlayerPrefs.SetInt("Level3Lock", 0);
            PlayerPrefs.SetInt("Level4Lock", 0);
            PlayerPrefs.SetInt("Level5Lock", 0);
            PlayerPrefs.SetInt("Level6Lock", 0);
            PlayerPrefs.SetInt("Level7Lock", 0);
            PlayerPrefs.SetInt("Level8Lock", 0);
            PlayerPrefs.SetInt("Level9Lock", 0);
            PlayerPrefs.SetInt("Level10Lock", 0);

            PlayerPrefs.Save();
        }


        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }

    }

}
