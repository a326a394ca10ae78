/*
 * Drives the result screen buttons. Each button plays the click sound from the SoundManager
 * object, and most then load a scene. An interstitial is requested on entry and when returning to
 * the menu. Start must run before any button is pressed, because it caches clickSound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelResult : MonoBehaviour {

    public GameObject nextBtn;
    AudioSource clickSound;
    // Use this for initialization
    void Start () {

        // ScriptManager advances Currentlevel only on a win, so 11 means level 10 was just won and
        // there is no next level.
        if (PlayerPrefs.GetInt("Currentlevel").Equals(11))
        {
            nextBtn.SetActive(false);
        }
        clickSound = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();

    }

    public void NextLevel()
    {
        clickSound.Play();
        // The Loading scene then opens MainGame, which reads the already advanced Currentlevel.
        SceneManager.LoadScene("Loading");
    }

    public void Replay()
    {
        clickSound.Play();
        SceneManager.LoadScene("MainGame");
    }

    public void MoreGames()
    {
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showMoreApps();
        clickSound.Play();
    }

    public void MainMenu()
    {
        clickSound.Play();
        SceneManager.LoadScene("MainMenu");
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
        GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
    }
}
