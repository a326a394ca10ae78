/*
 * Drives the level-select screen. On start it shows a play button or a locked label for each level
 * from saved unlock flags. Its handlers play a click, store the chosen level, change scene and
 * request an interstitial ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScriptManager : MonoBehaviour {

	AudioSource clickSound;
	public GameObject[] btnPlay;
	public GameObject[] lockedText;

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BackToMain();
		}
	}

	void Start () {
		for (int i = 0; i < btnPlay.Length; i++) {
			// Index i maps to level i+2, so element 0 reads Level2Lock. Only a stored 1 unlocks; a
			// missing key reads as 0 and stays locked. lockedText must be at least as long as
			// btnPlay.
			if (PlayerPrefs.GetInt("Level"+(i+2)+"Lock").Equals(1))
			{
				btnPlay[i].SetActive(true);
				lockedText[i].SetActive(false);
			}
			else
			{
				btnPlay[i].SetActive(false);
				lockedText[i].SetActive(true);

			}
		}

		clickSound = GameObject.Find("SoundManager").GetComponent<AudioSource>();

	}

	public void LevelSelect(int level)
	{
		clickSound.Play();
		PlayerPrefs.SetInt("Currentlevel",level);
		PlayerPrefs.Save();
		SceneManager.LoadScene("Loading");
		GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
	}

	public void BackToMain()
	{
		clickSound.Play();
		SceneManager.LoadScene("MainMenu");
		GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
		GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
	}




	
}
