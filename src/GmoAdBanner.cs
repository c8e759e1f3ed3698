using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Cycles SMAAD native banner ads into this object's SpriteRenderer and opens the ad's click URL
/// when the banner is tapped.
/// </summary>
public class GmoAdBanner : MonoBehaviour {
	public GameObject banner;
	private SmaadAdvertisement ad;
	private string url;
	private Texture2D img;
	// Use this for initialization
	void Start () {
		// Ads start only after the tutorial flag is 1; until then the banner stays hidden.
		if(PlayerPrefs.GetInt("CGCPBTutorial").Equals(1)){
			// Fetches a new ad immediately and then every 10 seconds.
			InvokeRepeating("Ads", 0, 10);
		}else{
			banner.SetActive(false);
		}

	}
	public void Ads(){
		string mediaID = string.Empty;
		mediaID = "YOUR_SMAAD_BANNER_MEDIA_ID";
		ad = SmaadNativeAdObserver.GetAd(mediaID, 2);
		if(ad.AdId == string.Empty || ad.AdId == string.Empty || ad.AdId == null){
			banner.SetActive(false);
		}else{
			SmaadNativeAdObserver.SendImpression(mediaID, ad.AdId);
			banner.SetActive(true);
			url = ad.ImageUrl;
			// Only 320x50 ads are drawn; any other size triggers another fetch on the next frame,
			// from where the ten-second cycle starts over.
			if(ad.SizeX == 320 && ad.SizeY == 50){
				if(url == string.Empty || url == string.Empty || url == null){
					banner.SetActive(false);
				}else{
					banner.SetActive(true);
					// The last three characters of the URL are taken as the image type, so a URL
					// shorter than three characters throws here.
					string disType = url.Substring(url.Length - 3, 3);
					if(disType.Equals("gif")){
						// GIF images are skipped by fetching again on the next frame.
						CancelInvoke("Ads");
						InvokeRepeating("Ads", 0, 10);
					}else{
						StartCoroutine(LoadImageNormal(url));
					}
				}
			}else{
				CancelInvoke("Ads");
				InvokeRepeating("Ads", 0, 10);
			}
		}
	}
	
	void OnEnable(){
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	
	void OnDisable(){
		UnsubscribeEvent();
	}
	
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent(){
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
	
	public void On_TouchUp (Gesture gesture){
		if(gesture.pickedObject == banner){
			SmaadNativeAdObserver.OpenClickUrl(ad.ClickUrl);
		}
	}
	
	IEnumerator LoadImageNormal(string url) {
		WWW www = new WWW(url);
		yield return www;
		// The previous banner's texture and sprite go before the new ones take their place.
		if(img != null){
			Destroy(gameObject.GetComponent<SpriteRenderer>().sprite);
			Destroy(img);
		}
		img = www.texture;
		Sprite sprite = Sprite.Create(img, new Rect(0.0f, 0.0f, img.width, img.height), Vector2.zero);
		// Integer division: a 320x50 image gives 640/320 = 2 and 100/50 = 2, but any width above
		// 640 gives 0.
		float tyleX = 640 / img.width;
		float tyleY = 100 / img.height;
		gameObject.GetComponent<SpriteRenderer>().sprite = sprite;
		gameObject.transform.localPosition = new Vector2(-3.76f, -6.67f);
		gameObject.transform.localScale = new Vector3(1.175f * tyleX,1.175f * tyleY);
	}
}
