/*
 * Handles the main menu buttons and the remove-ads purchase flow. Button handlers play a click and
 * forward to scene loads or to ad, rating and privacy objects looked up by name. Buying or
 * restoring sets a flag that makes OnGUI draw a dimmed full-screen wait message. The billing
 * callbacks clear that flag and, on success, save inAppPurchased, hide the banner and show a
 * success popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;

public class MainMenuUIManager : MonoBehaviour {

	AudioSource clickSound;
	bool showPurchaseMessage;

	GUIStyle currentStyle = null;

	// Use this for initialization
	void Start () {
		clickSound = GameObject.Find("SoundManager").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().displayApplicationQuitPopup();
		}
	}



	public void StartGame() {
		clickSound.Play();
		SceneManager.LoadScene ("LevelSelect");
		GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion>().hideCPIcon();
	}

	public void MoreGames()
	{
		clickSound.Play();
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager>().showMoreApps();
	}
	
	public void RateUs(){
		clickSound.Play();
		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager>().showRateUs();
	}

	public void PrivacyButtonPressed(){

		GameObject.Find ("AdsInappManager").GetComponent<AdsInappManager>().ShowPrivacyPolicy();

	}

	/// <summary>
	/// Product details are requested each time the menu is enabled. OnDisable removes the same
	/// three handlers, so a disabled menu gets no callbacks.
	/// </summary>
	void OnEnable()
	{
		
		// request for billing product information
		NPBinding.Billing.RequestForBillingProducts (NPSettings.Billing.Products);
		
		// register for events
		Billing.DidFinishRequestForBillingProductsEvent		+= OnDidFinishRequestForBillingProducts;
		Billing.DidFinishProductPurchaseEvent				+= OnDidFinishTransaction;
		Billing.DidFinishRestoringPurchasesEvent			+= OnDidFinishRestoringPurchases;
	}
	
	void OnDisable()
	{
		Billing.DidFinishRequestForBillingProductsEvent		-= OnDidFinishRequestForBillingProducts;
		Billing.DidFinishProductPurchaseEvent				-= OnDidFinishTransaction;
		Billing.DidFinishRestoringPurchasesEvent			-= OnDidFinishRestoringPurchases;
	}

	void OnDidFinishRequestForBillingProducts (BillingProduct[] _products, string _error)
	{
		Debug.Log (string.Format ("Billing products request finished. Error = {0}.", _error));
		
		// A null array is only logged with its error; nothing else changes.
		if(_products != null)
		{
			Debug.Log (string.Format ("Totally {0} billing products information were received.", _products.Length));
			foreach (var _product in _products)
				Debug.Log (_product.ToString ());
		}
	}
	
	void OnDidFinishTransaction (BillingTransaction _transaction)
	{
		// The overlay is cleared on every outcome. Only a verified PURCHASED state removes ads.
		showPurchaseMessage = false;
		// continue processing transaction
		if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS && _transaction.TransactionState == eBillingTransactionState.PURCHASED)
		{
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpHeadingText.text = "Success";
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpMessageText.text = "Removed Ads Successfully!";
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().DisplayPopUp();

			FindObjectOfType<AdsInappManager>().hideBannerAd();
			PlayerPrefs.SetInt("inAppPurchased",1);
			PlayerPrefs.Save ();
			
		}
	}
	
	void OnDidFinishRestoringPurchases (BillingTransaction[] _transactions, string _error)
	{
		showPurchaseMessage = false;
		// Only the first transaction is checked. A null or empty array clears the overlay without
		// granting anything.
		if(_transactions != null && _transactions.Length > 0 && _transactions[0].TransactionState == eBillingTransactionState.RESTORED)
		{
			PlayerPrefs.SetInt("inAppPurchased",1);
			PlayerPrefs.Save ();
			FindObjectOfType<AdsInappManager>().hideBannerAd();

			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpHeadingText.text = "Success";
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpMessageText.text = "Removed Ads Successfully!";
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().DisplayPopUp();
		}
	}

	public void removeAdsClicked()
	{
		showPurchaseMessage = true;
		// Buys the first configured product, so the product list must not be empty. The overlay
		// stays until a callback clears it.
		NPBinding.Billing.BuyProduct(NPSettings.Billing.Products[0]);
	}

	public void restorePurchaseClicked()
	{
		showPurchaseMessage = true;
		NPBinding.Billing.RestorePurchases ();
	}


	void OnGUI()
	{
		if (showPurchaseMessage) {
			InitStyles ();	
			GUI.Box(new Rect(0,0,Screen.width,Screen.height), string.Empty, currentStyle);
			string processingMessage = "Please wait while processing your purchase...";
			// Scales against a 768-pixel height: at 1080, 1080/768*42 = 59.06, rounded to 59. This
			// sets the shared skin, so later labels change too.
			GUI.skin.label.fontSize = Mathf.RoundToInt (Screen.height / 768.0f * 42.0f);
			GUI.Label (new Rect( 10.0f, 500, Screen.width, Screen.height),processingMessage);
		}
	}

	void InitStyles()
	{
		// Built lazily on the first draw because GUI.skin is only usable inside OnGUI. The texture
		// is then reused.
		if( currentStyle == null )
		{
			currentStyle = new GUIStyle( GUI.skin.box );
			// A 75% opaque black tile, stretched by the box to dim the whole screen.
			currentStyle.normal.background = MakeTex( 10, 10, new Color( 0f, 0f, 0f, 0.75f ) );
		}
	}


	/// <summary>
	/// Fills width*height pixels with one colour (100 for 10x10) and uploads them with Apply.
	/// </summary>
	private Texture2D MakeTex( int width, int height, Color col )
	{
		Color[] pix = new Color[width * height];
		for( int i = 0; i < pix.Length; ++i )
		{
			pix[ i ] = col;
		}
		Texture2D result = new Texture2D( width, height );
		result.SetPixels( pix );
		result.Apply();
		return result;
	}

}
