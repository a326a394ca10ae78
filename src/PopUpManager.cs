using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu's popups: a message popup with a heading and a message, and the quit popup.
/// </summary>
public class PopUpManager : MonoBehaviour {

	public GameObject popUp, quitPopUp;
	public Text popUpHeadingText, popUpMessageText;

	public void DisplayPopUp()
	{
		popUp.SetActive(true);
	}

	// The message popup's OK button.
	public void OkClicked()
	{
		popUp.SetActive(false);
	}

	public void displayApplicationQuitPopup()
	{
		quitPopUp.SetActive(true);
	}

	// The quit popup's yes button.
	public void QuitYesClicked()
	{
		Application.Quit();
	}

	// The quit popup's no button.
	public void QuitNoClicked()
	{
		quitPopUp.SetActive(false);
	}
}
