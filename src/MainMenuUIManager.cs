/*
 * Runs the main menu screen. Start resets the music to its first track, shows the game panel, the
 * cross-promotion icon and a banner ad. Every frame, Update makes the sound and music "off"
 * buttons match whether the AudioSources on SoundManager and MusicManager are enabled, so the
 * toggle handlers and anything else that flips those flags stay in step. The button handlers play
 * a click, swap panels, or pass the request on to objects found by name. For billing, OnEnable and
 * OnDisable subscribe and unsubscribe three plugin events. A purchase or restore raises
 * showPurchaseMessage, so OnGUI draws a wait overlay until a completion callback clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;

public class MainMenuUIManager : MonoBehaviour
 {
	 private AudioSource clickSound;
	 /// <summary>
	 /// Picks the scene StartGame opens: false goes to "PlayerSelect" and true goes to
	 /// "ModeSelect".
	 /// </summary>
	 public bool mode;
	public GameObject SettingPanel;
	public GameObject GAMEPanel;
	public GameObject SoundOnBtn;
	public GameObject SoundOFFBtn;
	public GameObject MusicOnBtn;
	public GameObject MusicOFFBtn;
	 /// <summary>
	 /// Set true by removeAdsClicked and restorePurchaseClicked. Both billing completion callbacks
	 /// clear it. While it is true, OnGUI covers the screen.
	 /// </summary>
	 private bool showPurchaseMessage;
	 /// <summary>
	 /// Built on first use by InitStyles and kept for later overlay draws.
	 /// </summary>
	 private GUIStyle currentStyle;
	
	 void Start()
    {
        // GameObject.Find returns null when no active object has that name, and GetComponent would
        // then fail. These manager objects must exist in the scene.
        clickSound = GameObject.Find("SoundManager").GetComponent<AudioSource>();   
		// Resetting the index here makes MusicManager play songs[0] the next time its source is
		// not playing.
		GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong=0;
		GAMEPanel.SetActive(true);
		GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showBannerAd();
    }
	
void Update()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().displayApplicationQuitPopup();
		}
		
		// Polled every frame so the off buttons reflect the real AudioSource state, even when
		// another script changed it.
		if (!GameObject.Find("SoundManager").GetComponent<AudioSource>().enabled )
        {
            SoundOFFBtn.SetActive(true);
        }
        else
        {
            SoundOFFBtn.SetActive(false);
        }
		if (!GameObject.Find("MusicManager").GetComponent<AudioSource>().enabled )
        {
            MusicOFFBtn.SetActive(true);
        }
        else
        {
            MusicOFFBtn.SetActive(false);
        }
    }
	
public void StartGame()
    {
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		if(mode == false)
        Initiate.Fade("PlayerSelect", Color.black, 2.5f);
		 else if(mode == true)
		 Initiate.Fade("ModeSelect", Color.black, 2.5f);
		// The promo icon is hidden when the menu is left and shown again when it comes back
		// (Cross, Start).
		GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().hideCPIcon();
		 }
		


public void MoreGames()
    {
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showMoreApps();

	}

/// <summary>
/// Setting and Cross mirror each other: each swaps which panel is active and flips the promo icon
/// to match.
/// </summary>
public void Setting()
	{
		SettingPanel.SetActive(true);
		GAMEPanel.SetActive(false);
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().hideCPIcon();
	}
public void Cross()
	{
		SettingPanel.SetActive(false);
		GAMEPanel.SetActive(true);
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
	}
	
/// <summary>
/// Called from the "on" button to turn sound off. Its Button stops responding, the off button
/// appears, and the SoundManager AudioSource is disabled, which also silences clicks.
/// </summary>
public void SoundOn()
    {
		SoundOnBtn.GetComponent<Button>().enabled=false;
		SoundOFFBtn.SetActive(true);
		GameObject.Find("SoundManager").GetComponent<AudioSource>().enabled=false;
    }

/// <summary>
/// Undoes SoundOn. The click plays after the source is enabled again, because a disabled
/// AudioSource does not play.
/// </summary>
public void SoundOFF()
    {
		SoundOFFBtn.SetActive(false);
		SoundOnBtn.GetComponent<Button>().enabled=true;
		GameObject.Find("SoundManager").GetComponent<AudioSource>().enabled=true;
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();

    }

/// <summary>
/// Turns music off the same way SoundOn does, but plays no click.
/// </summary>
public void MusicOn()
    {
		MusicOnBtn.GetComponent<Button>().enabled=false;
		MusicOFFBtn.SetActive(true);
		GameObject.Find("MusicManager").GetComponent<AudioSource>().enabled=false;

    }

/// <summary>
/// Once the source is enabled again, MusicManager.Update sees it is not playing and starts
/// songs[currentSong] from the beginning.
/// </summary>
public void MusicOFF()
    {
		MusicOFFBtn.SetActive(false);
		MusicOnBtn.GetComponent<Button>().enabled=true;
		GameObject.Find("MusicManager").GetComponent<AudioSource>().enabled=true;
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();

    }
		public void RateUs()
    {
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showRateUs();

	}

	public void PrivacyButtonPressed()
	{

		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().ShowPrivacyPolicy();
	}

	
#region Native_Billing_Service_Listeners

	/// <summary>
	/// Asks for the product list set in the plugin settings, then registers handlers. OnDisable
	/// removes the same three handlers so a disabled menu gets no callbacks.
	/// </summary>
	void OnEnable ()
	{
		// Load Billing products
		NPBinding.Billing.RequestForBillingProducts( NPSettings.Billing.Products );

		// Register Callbacks
		Billing.DidFinishRequestForBillingProductsEvent	+= OnDidFinishRequestForBillingProducts;
		Billing.DidFinishProductPurchaseEvent			+= OnDidFinishTransaction;
		Billing.DidFinishRestoringPurchasesEvent		+= OnDidFinishRestoringPurchases;
		
	}

	void OnDisable ()
	{
		Billing.DidFinishRequestForBillingProductsEvent			-= OnDidFinishRequestForBillingProducts;
		Billing.DidFinishProductPurchaseEvent					-= OnDidFinishTransaction;
		Billing.DidFinishRestoringPurchasesEvent				-= OnDidFinishRestoringPurchases;
	}

	/// <summary>
	/// Only logs the product details. Nothing is stored from them.
	/// </summary>
	void OnDidFinishRequestForBillingProducts (BillingProduct[] _products, string _error)
	{
		Debug.Log (string.Format ("Billing products request finished. Error = {0}.", _error));

		if (_products != null)
		{
			Debug.Log (string.Format ("Totally {0} billing products information were received.", _products.Length));

			foreach (BillingProduct _product in _products)
			{
				Debug.Log (_product.ToString ());
			}
		}
	}

	/// <summary>
	/// The overlay is cleared whatever the result, so a failed or cancelled purchase also closes
	/// it. Only a verified PURCHASED transaction hides the banner and saves "inAppPurchased" = 1.
	/// Save writes it at once.
	/// </summary>
	void OnDidFinishTransaction (BillingTransaction _transaction)
	{
		showPurchaseMessage = false;

		if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS &&  _transaction.TransactionState == eBillingTransactionState.PURCHASED)
		{
			GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text="Success";
			GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text="Removed Ads Successfully!";
			GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
			GameObject.FindObjectOfType<AdsInappManager>().gameObject.GetComponent<AdsInappManager>().hideBannerAd();
			PlayerPrefs.SetInt ("inAppPurchased",1);
			PlayerPrefs.Save();
			
		}
	}

	/// <summary>
	/// An empty or null result just closes the overlay. Only the first transaction is checked, and
	/// on success the same steps as a purchase run.
	/// </summary>
	void OnDidFinishRestoringPurchases (BillingTransaction[] _transactions, string _error)
	{
		showPurchaseMessage = false;

		if (_transactions == null || _transactions.Length == 0)
			return;

		if (_transactions[0].VerificationState == eBillingTransactionVerificationState.SUCCESS &&  _transactions[0].TransactionState == eBillingTransactionState.PURCHASED)
		{
			GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpHeadingText.text="Success";
			GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().popUpMessageText.text="Removed Ads Successfully!";
			GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().DisplayPopUp();
			GameObject.FindObjectOfType<AdsInappManager>().gameObject.GetComponent<AdsInappManager>().hideBannerAd();
			PlayerPrefs.SetInt ("inAppPurchased",1);
			PlayerPrefs.Save();
		}
	}
#endregion

#region GUI_Methods

	/// <summary>
	/// Buys the first configured product. The success message in OnDidFinishTransaction treats this
	/// product as ad removal.
	/// </summary>
	public void removeAdsClicked () 
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		showPurchaseMessage = true;
		NPBinding.Billing.BuyProduct( NPSettings.Billing.Products[0] ); 
	}

	public void restorePurchaseClicked () 
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		showPurchaseMessage = true;
		NPBinding.Billing.RestorePurchases();
	}

	/// <summary>
	/// OnGUI can run several times per frame. Each pass redraws a full-screen box with the
	/// translucent style and the wait label.
	/// </summary>
	void OnGUI()
	{
		if (showPurchaseMessage)
		{
			InitStyles();

			GUI.Box (new Rect(0,0, Screen.width, Screen.height), string.Empty, currentStyle);

			string _purchaseMessage = "Please wait while processing your purchase...";
			float _labelWidth = _purchaseMessage.Length * 10;
			float BASE_HEIGHT = 768;		

			// The font scales with screen height against a 768 px base: 1536 px high gives
			// (1536/768)×42 = 84, and 768 px gives 42.
			GUI.skin.label.fontSize 	= Mathf.RoundToInt ((Screen.height / BASE_HEIGHT) * 42);

			GUI.Label (new Rect (10, 500, Screen.width, Screen.height), _purchaseMessage);
		}
	}

	/// <summary>
	/// Called only from OnGUI, since GUI.skin can only be used there. The null check means the
	/// style and its texture are made once.
	/// </summary>
	void InitStyles()
    {
        if( currentStyle == null )
        {
            currentStyle = new GUIStyle( GUI.skin.box );
			currentStyle.normal.background = MakeTex( 10, 10, new Color( 0,0,0,0.75f) );
        }
    }

	/// <summary>
	/// Fills every pixel with one colour. With 10×10 that is 100 entries. Apply uploads the pixels,
	/// and the box style stretches the small texture to its full size.
	/// </summary>
	private Texture2D MakeTex(int width, int height, Color col)
	{
		Color[] pix = new Color[width * height];
		for (int i = 0; i < pix.Length; ++i)
		{
			pix[i] = col;
		}
		Texture2D result = new Texture2D(width, height);
		result.SetPixels(pix);
		result.Apply();
		return result;
	}
	#endregion
 
}
