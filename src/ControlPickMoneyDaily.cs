/*
 * Shows a coin pickup whose amount grows with the hours since it was last collected, stored per
 * position idViTri through Common.ds. Start loads the record and polls it each second through
 * XuLy. XuLy raises the stored amount and shows the object once there is something to collect.
 * Tapping the object passes the amount to the flying-money effect and resets the start time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ControlPickMoneyDaily:MonoBehaviour
{
    public GameObject tienBay;
    private int coinGet;
    public int idButton;
    private double tongGio;
    public ControlTienBayScript tienBayScript;
    public int idViTri;
    private IEnumerable<CoinBonus> ieCoinBonus; 
	private CoinBonus coinBonus;
    private DateTime dateNow;
    private DateTime dateCSDL;
    private TimeSpan span;
	void Awake()
	{

	}

    void Start()
    {
        // During the tutorial a record with the current time and zero coins is written before
        // loading.
        if (PlayerPrefs.GetInt("CGCPBTutorial") == 0) {
            LanDauVaoChoi();
        }
        ieCoinBonus = Common.ds.GetCoin(idViTri);
        coinBonus = ieCoinBonus.ElementAt(0); 
        // The collectable amount is the stored accrued coins plus the FirstGet bonus.
        coinGet = coinBonus.Coin + coinBonus.FirstGet;
		InvokeRepeating("XuLy", 0f, 1f);
    }

    public void LanDauVaoChoi() {
        var dayInsert = System.DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
        Common.ds.CreateCoin(idViTri, dayInsert, 0);
    }

    /// <summary>
    /// A span whose text contains "-" means the stored start is later than now, and nothing
    /// accrues. Otherwise a later year or month, a full day, or more than 9 hours caps the amount
    /// at 450. Below that, each full hour adds 50 on top of FirstGet, up to 450; for example
    /// FirstGet 0 with 3 h 20 min gives 150. The record is written and reloaded only when the
    /// amount changes.
    /// </summary>
    public void XuLy() {
        
		// Turning the time into a string and parsing it back drops fractions of a second.
		dateNow = DateTime.Parse(DateTime.Now.ToString());
        dateCSDL = DateTime.Parse(coinBonus.DateStart, System.Globalization.CultureInfo.InvariantCulture);
        span = dateNow.Subtract(dateCSDL);
        
        string days = "-";
        bool containsSampleWord = span.ToString().Contains(days);
        
        if (!containsSampleWord) {
            if ((dateNow.Year - dateCSDL.Year > 0 || dateNow.Month - dateCSDL.Month > 0 || span.Days > 0 || span.Hours > 9) && coinGet < 450) {
                    coinGet = 450;
                    Common.ds.UpdateGetCoin(coinBonus.Id, coinGet - coinBonus.FirstGet);
					ieCoinBonus = Common.ds.GetCoin(idViTri); 
					coinBonus = ieCoinBonus.ElementAt(0); 
            } else {
                if (span.Hours > 0 && coinBonus.Coin < 450) {
                    coinGet = span.Hours * 50 + coinBonus.FirstGet > 450 ? 450 : span.Hours * 50 + coinBonus.FirstGet;

                    if (coinGet != coinBonus.Coin + coinBonus.FirstGet) {
                        Common.ds.UpdateGetCoin(coinBonus.Id, coinGet - coinBonus.FirstGet);
						ieCoinBonus = Common.ds.GetCoin(idViTri); 
						coinBonus = ieCoinBonus.ElementAt(0);
                    }
                }
            }
        }

        // The pickup is visible only while something can be collected.
        if (coinGet > 0 && !gameObject.activeInHierarchy) {
            gameObject.SetActive(true);
        } else {
            if (coinGet == 0 && gameObject.activeInHierarchy) {
                gameObject.SetActive(false);
            }
        }
	}

	void Update()
	{
	}

	void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}

	void OnDisable()
	{
		UnsubscribeEvent();
	}

	void OnDestroy()
	{
		UnsubscribeEvent();
	}

	//unsubscribe event touch screen
	private void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
 
	//Touch start
	public void On_TouchStart (Gesture gesture)
	{
	}
 
	//Touch down
	public void On_TouchDown (Gesture gesture)
	{
	}
 
	//Touch up
	public void On_TouchUp (Gesture gesture)
	{
		if (gesture.pickedObject == this.gameObject && !Common.showDebugPlay && !Common.showDialog)
		{
            ControlSound.instance.PlaySoundButtonClickTienRoi();
            tienBayScript.moneyBonus = coinGet;
			tienBayScript.idButton = idButton;
			tienBay.SetActive(true);
			tienBayScript.BayTien();

            // The pick time is stored rounded down to the whole minute, so 14:07:42 becomes
            // 14:07:00, in the same format XuLy parses with the invariant culture.
            DateTime dateNew = System.DateTime.Now;

            TimeSpan span = new TimeSpan(0, 0, -dateNew.Second);

            dateNew = dateNew + span;

            Common.ds.UpdateNhatCoin(idViTri, dateNew.ToString("MM/dd/yyyy H:mm:ss"));
			ieCoinBonus = Common.ds.GetCoin(idViTri); 
			coinBonus = ieCoinBonus.ElementAt(0); 
			coinGet = coinBonus.Coin + coinBonus.FirstGet;
            this.gameObject.SetActive(false);
        }
	}

    void OnApplicationPause(bool pauseStatus)
    {
    }
}
