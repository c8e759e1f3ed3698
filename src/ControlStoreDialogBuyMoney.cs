/*
 * Runs the coin shop dialog. It maps five coin products for the Google and iOS stores, starts
 * OpenIAB billing, and turns taps on the coin buttons into purchase requests. A purchase goes from
 * purchaseProduct to purchaseSucceededEvent, which credits Common.money, saves it to PlayerPrefs
 * and consumes the item, and then to consumePurchaseSucceededEvent, which reports success. While a
 * request is pending, a processing panel shows status text and the buy colliders are off. Closing
 * the dialog by the back button, by escape or after a credit restores the store screen objects and
 * re-enables the scroll menu collider that OnEnable turned off.
 */
using UnityEngine;
using System.Collections;

public class ControlStoreDialogBuyMoney : MonoBehaviour {

	public GameObject btnRules;
	public GameObject dialogRules;
	public GameObject btnBack;
	public GameObject coin1000;
	public GameObject coin2200;
	public GameObject coin3500;
	public GameObject coin5000;
	public GameObject coin7000;

	/// <summary>
	/// Each string serves as both the app SKU and the store SKU in mapSku, and
	/// purchaseSucceededEvent matches on it.
	/// </summary>
	public const string COIN_1000 = "coin_1000";
	public const string COIN_2200 = "coin_2200";
	public const string COIN_3500 = "coin_3500";
	public const string COIN_5000 = "coin_5000";
	public const string COIN_7000 = "coin_7000";

	/// <summary>
	/// Set only by billingSupportedEvent; until then On_TouchUp ignores every tap, including rules
	/// and back.
	/// </summary>
	private bool _isInitialized;

	public GameObject objDialogKhung;
	public GameObject objDialogKhungThongTin;
	public GameObject ATM;
	public GameObject button;

	public GameObject processingPayment;
	public GameObject textPayment;
	private TextMesh textProcess;
	/// <summary>
	/// Colliders are cached so setEnableButton can block taps on the coins without hiding them.
	/// </summary>
	private BoxCollider2D BoxBuy1000;
	private BoxCollider2D BoxBuy2200;
	private BoxCollider2D BoxBuy3500;
	private BoxCollider2D BoxBuy5000;
	private BoxCollider2D BoxBuy7000;
	/// <summary>
	/// Disabled while this dialog is open and re-enabled whenever it closes.
	/// </summary>
	public BoxCollider2D scrollMenu;
	public Renderer renderTxtProcess;
	public ShareSocial shareSocial;

	void Awake(){
		textProcess = textPayment.GetComponent<TextMesh>();
		renderTxtProcess = textPayment.GetComponent<Renderer>();
		// Puts the status text on the Effect sorting layer at order 4 to set its draw order
		// against the dialog sprites.
		renderTxtProcess.sortingLayerName = "Effect";
		renderTxtProcess.sortingOrder = 4;
		BoxBuy1000 = coin1000.GetComponent<BoxCollider2D>();
		BoxBuy2200 = coin2200.GetComponent<BoxCollider2D>();
		BoxBuy3500 = coin3500.GetComponent<BoxCollider2D>();
		BoxBuy5000 = coin5000.GetComponent<BoxCollider2D>();
		BoxBuy7000 = coin7000.GetComponent<BoxCollider2D>();
	}

	// Use this for initialization
	void Start () {

		OnePF.OpenIAB.mapSku(COIN_1000, OnePF.OpenIAB_Android.STORE_GOOGLE, COIN_1000);
		OnePF.OpenIAB.mapSku(COIN_2200, OnePF.OpenIAB_Android.STORE_GOOGLE, COIN_2200);
		OnePF.OpenIAB.mapSku(COIN_3500, OnePF.OpenIAB_Android.STORE_GOOGLE, COIN_3500);
		OnePF.OpenIAB.mapSku(COIN_5000, OnePF.OpenIAB_Android.STORE_GOOGLE, COIN_5000);
		OnePF.OpenIAB.mapSku(COIN_7000, OnePF.OpenIAB_Android.STORE_GOOGLE, COIN_7000);

		OnePF.OpenIAB.mapSku(COIN_1000, OnePF.OpenIAB_iOS.STORE, COIN_1000);
		OnePF.OpenIAB.mapSku(COIN_2200, OnePF.OpenIAB_iOS.STORE, COIN_2200);
		OnePF.OpenIAB.mapSku(COIN_3500, OnePF.OpenIAB_iOS.STORE, COIN_3500);
		OnePF.OpenIAB.mapSku(COIN_5000, OnePF.OpenIAB_iOS.STORE, COIN_5000);
		OnePF.OpenIAB.mapSku(COIN_7000, OnePF.OpenIAB_iOS.STORE, COIN_7000);
		
		string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		var options = new OnePF.Options();
		// Timeouts are in milliseconds: 20 s for inventory checks and 10 s for store discovery.
		options.checkInventoryTimeoutMs = 20000;
		options.discoveryTimeoutMs = 10000;
		options.checkInventory = false;
		options.verifyMode = OnePF.OptionsVerifyMode.VERIFY_SKIP;
		// Only the Google store is offered, and the store that installed the app is tried before a
		// best-fit search.
		options.prefferedStoreNames = new [] { OnePF.OpenIAB_Android.STORE_GOOGLE };
		options.availableStoreNames = new [] { OnePF.OpenIAB_Android.STORE_GOOGLE };
		options.storeKeys = new System.Collections.Generic.Dictionary<string, string> { {OnePF.OpenIAB_Android.STORE_GOOGLE, publicKey}, };
		options.storeSearchStrategy = OnePF.SearchStrategy.INSTALLER_THEN_BEST_FIT;
		OnePF.OpenIAB.init(options);
	}
	
	/// <summary>
	/// Each opening resets the view: the store frame objects and the processing panel are hidden,
	/// the scroll menu collider is off, and the buy buttons are enabled. Billing events are handled
	/// only while the dialog is enabled, because OnDisable removes them.
	/// </summary>
	void OnEnable(){
		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

		objDialogKhung.SetActive(false);
		objDialogKhungThongTin.SetActive(false);
		ATM.SetActive(false);
		button.SetActive(false);
		
		SetEndableMenu(false);
		
		processingPayment.SetActive(false);
		
		setEnableButton(true);
		
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	
	void OnDisable(){
		
		UnsubscribeEvent();

		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	/// <summary>
	/// Removes only the touch handlers; the billing handlers are removed in OnDisable.
	/// </summary>
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent(){
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	private bool VerifyDeveloperPayload(string developerPayload) {
		return true;
	}
	
	private void billingSupportedEvent() {
		_isInitialized = true;
	}
	
	private void billingNotSupportedEvent(string error) {
	}
	
	/// <summary>
	/// Consumes any coin purchase that is still owned so it can be bought again; no coins are
	/// credited on this path.
	/// </summary>
	private void queryInventorySucceededEvent(OnePF.Inventory inventory) {
		
		if (inventory == null) {
			return;
		}
		
		OnePF.Purchase coin1000 = inventory.GetPurchase(COIN_1000);		
		if (coin1000 != null && VerifyDeveloperPayload(coin1000.DeveloperPayload)) {
			OnePF.OpenIAB.consumeProduct(inventory.GetPurchase(COIN_1000));
		}

		OnePF.Purchase coin2200 = inventory.GetPurchase(COIN_2200);		
		if (coin2200 != null && VerifyDeveloperPayload(coin2200.DeveloperPayload)) {
			OnePF.OpenIAB.consumeProduct(inventory.GetPurchase(COIN_2200));
		}

		OnePF.Purchase coin3500 = inventory.GetPurchase(COIN_3500);		
		if (coin3500 != null && VerifyDeveloperPayload(coin3500.DeveloperPayload)) {
			OnePF.OpenIAB.consumeProduct(inventory.GetPurchase(COIN_3500));
		}

		OnePF.Purchase coin5000 = inventory.GetPurchase(COIN_5000);		
		if (coin5000 != null && VerifyDeveloperPayload(coin5000.DeveloperPayload)) {
			OnePF.OpenIAB.consumeProduct(inventory.GetPurchase(COIN_5000));
		}

		OnePF.Purchase coin7000 = inventory.GetPurchase(COIN_7000);		
		if (coin7000 != null && VerifyDeveloperPayload(coin7000.DeveloperPayload)) {
			OnePF.OpenIAB.consumeProduct(inventory.GetPurchase(COIN_7000));
		}
	}

	private void queryInventoryFailedEvent(string error) {
	}
	
	/// <summary>
	/// Example: buying coin_2200 with 500 coins raises Common.money to 2700, saves it under
	/// CGCPBMoney, consumes the purchase, and callBack closes the dialog 0.7 s later. An unknown
	/// SKU matches no case, so nothing is credited and the buy buttons stay disabled.
	/// </summary>
	private void purchaseSucceededEvent(OnePF.Purchase purchase) {
		if (!VerifyDeveloperPayload(purchase.DeveloperPayload)) {
			return;
		}
	
		switch(purchase.Sku) {
		case COIN_1000:
			Common.money += 1000;
			PlayerPrefs.SetInt("CGCPBMoney", Common.money);
			OnePF.OpenIAB.consumeProduct(purchase);
			StartCoroutine(callBack());
			break;
		case COIN_2200:
			Common.money += 2200;
			PlayerPrefs.SetInt("CGCPBMoney", Common.money);
			OnePF.OpenIAB.consumeProduct(purchase);
			StartCoroutine(callBack());
			break;
		case COIN_3500:
			Common.money += 3500;
			PlayerPrefs.SetInt("CGCPBMoney", Common.money);
			OnePF.OpenIAB.consumeProduct(purchase);
			StartCoroutine(callBack());
			break;
		case COIN_5000:
			Common.money += 5000;
			PlayerPrefs.SetInt("CGCPBMoney", Common.money);
			OnePF.OpenIAB.consumeProduct(purchase);
			StartCoroutine(callBack());
			break;
		case COIN_7000:
			Common.money += 7000;
			PlayerPrefs.SetInt("CGCPBMoney", Common.money);
			OnePF.OpenIAB.consumeProduct(purchase);
			StartCoroutine(callBack());
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Shows the failure text, lets the coins be tapped again, and hides the panel 0.5 s later.
	/// </summary>
	private void purchaseFailedEvent(int errorCode, string errorMessage) {
		processingPayment.SetActive(true);
		textProcess.text = "Payment Failed";
		setEnableButton(true);
		StartCoroutine(failedPayment());
	}
	
	/// <summary>
	/// The success message appears only once consumption completes, after the coins were already
	/// credited; failedPayment only hides the panel after 0.5 s.
	/// </summary>
	private void consumePurchaseSucceededEvent(OnePF.Purchase purchase) {
		processingPayment.SetActive(true);
		textProcess.text = "Payment Successful";
		setEnableButton(true);
		StartCoroutine(failedPayment());
	}

	private void consumePurchaseFailedEvent(string error) {
		processingPayment.SetActive(true);
		textProcess.text = "Payment Failed";
		setEnableButton(true);
		StartCoroutine(failedPayment());
	}

	/// <summary>
	/// Disabling the colliders stops taps from picking the coin objects while a purchase is
	/// pending.
	/// </summary>
	void setEnableButton(bool isEnable){
		BoxBuy1000.enabled = isEnable;
		BoxBuy2200.enabled = isEnable;
		BoxBuy3500.enabled = isEnable;
		BoxBuy5000.enabled = isEnable;
		BoxBuy7000.enabled = isEnable;
	}

	void SetEndableMenu(bool isEnable){
		scrollMenu.enabled = isEnable;
	}

	/// <summary>
	/// Only plays sounds; the actions happen on touch-up. Taps are ignored while Common.storeMenu
	/// is true, meaning the scroll menu is lowered, but they work before billing is ready.
	/// </summary>
	public void On_TouchStart(Gesture gesture) {
		if(!Common.storeMenu){

			if(gesture.pickedObject == coin1000){
				ControlSound.instance.PlaySoundButtonClickOther();
			}

			if(gesture.pickedObject == coin2200){
				ControlSound.instance.PlaySoundButtonClickOther();
			}

			if(gesture.pickedObject == coin3500){
				ControlSound.instance.PlaySoundButtonClickOther();
			}

			if(gesture.pickedObject == coin5000){
				ControlSound.instance.PlaySoundButtonClickOther();
			}

			if(gesture.pickedObject == coin7000){
				ControlSound.instance.PlaySoundButtonClickOther();
			}
			
			if(gesture.pickedObject == btnRules && !Common.storeMenu){
				ControlSound.instance.PlaySoundButtonClickOK();
			}
			if(gesture.pickedObject == btnBack && !Common.storeMenu){
				ControlSound.instance.PlaySoundButtonCancel();
			}
		}
	}
	
	/// <summary>
	/// Each coin first checks the connection through shareSocial. With no connection it shows a
	/// message that failedPayment hides after 0.5 s, and no request is sent.
	/// </summary>
	public void On_TouchUp(Gesture gesture) {
		if (!_isInitialized) {
			return;
		}
		
		if(!Common.storeMenu){

			if(gesture.pickedObject == coin1000){
				if(shareSocial.CheckConnectInternet() == true){
					OnePF.OpenIAB.purchaseProduct(COIN_1000, string.Empty);
					processingPayment.SetActive(true);
					textProcess.text = "Processing Payment";
					setEnableButton(false);
				}else{
					processingPayment.SetActive(true);
					textProcess.text = "No Internet \n Connection";
					StartCoroutine(failedPayment());
				}
			}

			if(gesture.pickedObject == coin2200){
				if(shareSocial.CheckConnectInternet() == true){
					OnePF.OpenIAB.purchaseProduct(COIN_2200, string.Empty);
					processingPayment.SetActive(true);
					textProcess.text = "Processing Payment";
					setEnableButton (false);
				}else{
					processingPayment.SetActive(true);
					textProcess.text = "No Internet \n Connection";
					StartCoroutine(failedPayment());
				}
			}
			
			if(gesture.pickedObject == coin3500){
				if(shareSocial.CheckConnectInternet() == true){
					OnePF.OpenIAB.purchaseProduct(COIN_3500, string.Empty);
					processingPayment.SetActive(true);
					textProcess.text = "Processing Payment";
					setEnableButton (false);
				}else{
					processingPayment.SetActive(true);
					textProcess.text = "No Internet \n Connection";
					setEnableButton(true);
					StartCoroutine(failedPayment());
				}
			}

			if(gesture.pickedObject == coin5000){
				if(shareSocial.CheckConnectInternet() == true){
					OnePF.OpenIAB.purchaseProduct(COIN_5000, string.Empty);
					processingPayment.SetActive(true );
					textProcess.text = "Processing Payment";
					setEnableButton(false);
				}else{
					processingPayment.SetActive(true);
					textProcess.text = "No Internet \n Connection";
					StartCoroutine(failedPayment());
				}
			}

			if(gesture.pickedObject == coin7000){
				if(shareSocial.CheckConnectInternet() == true){
					OnePF.OpenIAB.purchaseProduct(COIN_7000, string.Empty);
					processingPayment.SetActive(true);
					textProcess.text = "Processing Payment";
					setEnableButton (false);
				}else{
					processingPayment.SetActive(true);
					textProcess.text = "No Internet \n Connection";
					StartCoroutine(failedPayment());
				}
			}

			// Hides this dialog in favour of the rules dialog; when this dialog is enabled again,
			// OnEnable resets it.
			if(gesture.pickedObject == btnRules && !Common.storeMenu){
				dialogRules.SetActive(true);
				this.gameObject.SetActive(false);
			}
			// Clears Common.showStoreDialog so the scroll button in ControlScrollMenu responds
			// again, then restores the store screen and closes this dialog.
			if(gesture.pickedObject == btnBack && !Common.storeMenu){
				objDialogKhung.SetActive(true);
				Common.showStoreDialog = false;
				objDialogKhungThongTin.SetActive(true);
				ATM.SetActive(true);
				button.SetActive(true);
				SetEndableMenu(true);
				setEnableButton(true);
				this.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Escape closes the dialog like the back button, but it works before billing is ready and
	/// whatever Common.storeMenu holds.
	/// </summary>
	void Update(){
		if(Input.GetKeyDown("escape")){
			ControlSound.instance.PlaySoundButtonCancel();
			objDialogKhung.SetActive(true);
			Common.showStoreDialog = false;
			objDialogKhungThongTin.SetActive(true);
			ATM.SetActive(true);
			button.SetActive(true);
			SetEndableMenu(true);
			setEnableButton(true);
			this.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Runs 0.7 s after a credited purchase and closes the dialog like the back button. It leaves
	/// the buy colliders alone, since OnEnable re-enables them on the next opening.
	/// </summary>
	IEnumerator callBack(){
		yield return new WaitForSeconds (0.7f);
		
		objDialogKhung.SetActive(true);
		Common.showStoreDialog = false;
		objDialogKhungThongTin.SetActive(true);
		ATM.SetActive(true);
		button.SetActive(true);
		SetEndableMenu(true);
		
		processingPayment.SetActive(false);
		
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only hides the status panel after 0.5 s; it is used for success, failure and no-connection
	/// messages alike.
	/// </summary>
	IEnumerator failedPayment(){
		yield return new WaitForSeconds(0.5f);
		processingPayment.SetActive(false);
	}
}
