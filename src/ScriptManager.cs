/*
 * Runs a chase level. Start reads the level number and its time limit from PlayerPrefs, then
 * spawns one to three thief cars on chosen paths at level-specific speeds and records them in
 * Cars. Each car's BustedLogic removes itself from that shared list when caught. Update counts the
 * timer down and loads levelComplete once the list is empty, or LevelFailed when time runs out.
 * Pause, replay and menu buttons reset Time.timeScale as needed.
 */
using SWS;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScriptManager : MonoBehaviour
{

    int level = -1;
    /// <summary>
    /// The spawn count, fixed at the end of Start, is the denominator of the busted counter.
    /// </summary>
    int totalCars;
    public PathManager path1, path2, path3, path4;
    splineMove splineProperties;
    float time;
    public Text timerText, bustedCarsText;
    bool isTriggered;
    public GameObject thiefCar, bike, pausedScreen;
    /// <summary>
    /// Shared with BustedLogic, which removes each caught car; the list's count drives both the win
    /// check and the counter.
    /// </summary>
    public List<GameObject> Cars;
    AudioSource bgMusic, clickSound;
    public GameObject objectivePopup;
    public Text objectiveText;
    // Use this for initialization
    void Start()
    {
        bgMusic = GameObject.Find("MusicManager").GetComponent<AudioSource>();
        clickSound = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        bgMusic.enabled = false;
        // The list is rebuilt before spawning, because InstantiateThief appends to it.
        Cars = new List<GameObject>();

        level = PlayerPrefs.GetInt("Currentlevel");
        // The key is built as, for example, level3Time. A missing key reads as 0, which makes
        // Update fail the level on its first frame.
        time = PlayerPrefs.GetFloat("level" + level + "Time");
        pausedScreen.SetActive(false);

        //Level 1
        if (level.Equals(1))
        {
            // InstantiateThief runs first, so the car is already in Cars; InitiateLevel then puts
            // it on path1 at speed 10.
            InitiateLevel(path1, 10, InstantiateThief());
            // Objective must come after the spawns, because it reads Cars.Count.
            Objective();
            objectivePopup.SetActive(true);
        }

        //Level 2
        else if (level.Equals(2))
        {
            InitiateLevel(path1, 10, InstantiateThief());
            InitiateLevel(path2, 10, InstantiateThief());
            Objective();
            objectivePopup.SetActive(true);
        }

        //Level 3
        else if (level.Equals(3))
        {
            InitiateLevel(path3, 14, InstantiateThief());
            Objective();
            objectivePopup.SetActive(true);
        }

        //Level 4
        else if (level.Equals(4))
        {
            InitiateLevel(path4, 14, InstantiateThief());
            Objective();
            objectivePopup.SetActive(true);
        }

        //Level 5
        else if (level.Equals(5))
        {
            InitiateLevel(path2, 14, InstantiateThief());
            InitiateLevel(path3, 14, InstantiateThief());
            Objective();
            objectivePopup.SetActive(true);
        }

        //Level 6
        else if (level.Equals(6))
        {
            InitiateLevel(path1, 18, InstantiateThief());
            InitiateLevel(path3, 18, InstantiateThief());
            Objective();
            objectivePopup.SetActive(true);
        }

        //Level 7
        else if (level.Equals(7))
        {
            InitiateLevel(path3, 18, InstantiateThief());
            InitiateLevel(path2, 18, InstantiateThief());
            InitiateLevel(path4, 18, InstantiateThief());
            Objective();
            objectivePopup.SetActive(true);
        }

        //Level 8
        else if (level.Equals(8))

        {
            InitiateLevel(path1, 18, InstantiateThief());
            InitiateLevel(path3, 18, InstantiateThief());
            InitiateLevel(path4, 18, InstantiateThief());
            Objective();
            objectivePopup.SetActive(true);
        }

        //Level 9
        else if (level.Equals(9))

        {
            InitiateLevel(path1, 20, InstantiateThief());
            InitiateLevel(path3, 20, InstantiateThief());
            InitiateLevel(path4, 20, InstantiateThief());
            Objective();
            objectivePopup.SetActive(true);
        }

        //Level 10
        else if (level.Equals(10))
        {
            InitiateLevel(path1, 20, InstantiateThief());
            InitiateLevel(path3, 20, InstantiateThief());
            InitiateLevel(path4, 20, InstantiateThief());
            Objective();
            objectivePopup.SetActive(true);
        }

        totalCars = Cars.Count;

        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().logEvent("Level " + level + " Started");
    }

    // Update is called once per frame
    void Update()
    {
        if (time > 0)
        {
            // A win saves level + 1 both as Currentlevel and as an unlock. Finishing level 3 sets
            // Currentlevel to 4 and Level4Lock to 1.
            if (Cars.Count.Equals(0))
            {
                bgMusic.enabled = true;
                PlayerPrefs.SetInt("Currentlevel", level + 1);
                PlayerPrefs.SetInt("Level" + (level + 1) + "Lock", 1);
                PlayerPrefs.Save();

                SceneManager.LoadScene("levelComplete");

                GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().logEvent("Level " + level + " Completed");
            }

            else
            {

                // Minutes and seconds are shown without zero padding: 125.7 seconds reads 2:5.
                timerText.text = "Time: " + Mathf.Floor(time / 60) + ":" + Mathf.Floor(time % 60);
                // While paused, timeScale is 0, so deltaTime is 0 and the countdown holds.
                time -= Time.deltaTime;
            }

            // With 3 cars spawned and 1 left, this shows 2/3.
            bustedCarsText.text = string.Empty + (totalCars - Cars.Count) + "/" + totalCars;
        }

        else
        {
            bgMusic.enabled = true;
            SceneManager.LoadScene("LevelFailed");
            GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().logEvent("Level " + level + " Failed");
        }

        // Escape only opens the pause screen; it does not toggle it closed.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TooglePauseScreen(true);
        }



    }

    public void Objective()
    {
        objectiveText.text = " Catch " + Cars.Count + " Thieves ";
    }

    public void OK()
    {
        objectivePopup.SetActive(false);
    }

    /// <summary>
    /// This runs in the same frame as Instantiate, before the new car's own Start methods run.
    /// BustedLogic.Start later reads this speed as the one to restore when the bike is out of
    /// range.
    /// </summary>
    void InitiateLevel(PathManager path, float speed, GameObject thief)
    {
        splineProperties = thief.GetComponent<splineMove>();
        splineProperties.pathContainer = path;
        thief.transform.position = splineProperties.pathContainer.waypoints[0].position;
        splineProperties.onStart = true;
        splineProperties.speed = speed;

    }

    GameObject InstantiateThief()
    {
        // BustedLogic needs bike and Manager set before its first Update, which is why they are
        // assigned right after spawning.
        GameObject thief = Instantiate(thiefCar, transform.position, transform.rotation);
        thief.GetComponent<BustedLogic>().bike = bike;
        thief.GetComponent<BustedLogic>().Manager = this.gameObject;
        Cars.Add(thief);
        return thief;
    }

    /// <summary>
    /// Pausing sets timeScale to 0, which freezes the countdown, and requests an interstitial;
    /// unpausing restores a timeScale of 1.
    /// </summary>
    public void TooglePauseScreen(bool isPaused)
    {
        clickSound.Play();
        pausedScreen.SetActive(isPaused);
        if (isPaused)
        {
            Time.timeScale = 0;
            GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
        }
        else
            Time.timeScale = 1;
    }

    /// <summary>
    /// timeScale persists across scene loads, so it is reset here; otherwise a replay from the
    /// pause screen would start frozen.
    /// </summary>
    public void ReplayGame()
    {
        clickSound.Play();
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void MainMenu()
    {
        clickSound.Play();
        Time.timeScale = 1;
        // Music was turned off in Start, so it is turned back on before leaving for the menu.
        bgMusic.enabled = true;
        SceneManager.LoadScene("MainMenu");
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
        GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
    }


}
