using UnityEngine;

/// <summary>
/// Shows or hides the cross-promotion icon; it lives on the kept GlobalGameObject.
/// </summary>
public class CrossPromotion : MonoBehaviour {

	public GameObject icon;

	public void showCPIcon()
	{
		icon.SetActive(true);
	}

	public void hideCPIcon()
	{
		icon.SetActive(false);
	}
}
