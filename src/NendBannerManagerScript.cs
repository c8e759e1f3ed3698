/*
 * Wraps the nend banner component found under the name NendAdBanner. Start looks it up and
 * subscribes to its five ad events, and OnDestroy removes the same handlers. Show both shows and
 * resumes the banner, and Hide both hides and pauses it. Show and Hide rely on Start having
 * already set banner, so calling either before Start has run finds no banner.
 */
using UnityEngine;
using NendUnityPlugin.Common;

public class NendBannerManagerScript : MonoBehaviour {
	private NendUnityPlugin.AD.NendAdBanner banner;

	// Use this for initialization
	void Start () {
		banner = NendUtils.GetBannerComponent("NendAdBanner");
		banner.AdLoaded += OnFinishLoadBannerAd;
		banner.AdReceived += OnReceiveBannerAd;
		banner.AdFailedToReceive += OnFailToReceiveBannerAd;
		banner.AdClicked += OnClickBannerAd;
		banner.AdBacked += OnDismissScreen;
	}
	
	void OnDestroy()
	{
		banner.AdLoaded -= OnFinishLoadBannerAd;
		banner.AdReceived -= OnReceiveBannerAd;
		banner.AdFailedToReceive -= OnFailToReceiveBannerAd;
		banner.AdClicked -= OnClickBannerAd;
		banner.AdBacked -= OnDismissScreen;
	}

	public void Show(){
		banner.Show();
		banner.Resume();
	}

	public void Hide(){
		banner.Hide();
		banner.Pause();
	}
	
	public void OnFinishLoadBannerAd(System.Object sender, System.EventArgs args)
	{
	}
	
	public void OnClickBannerAd(System.Object sender, System.EventArgs args)
	{
	}
	
	public void OnReceiveBannerAd(System.Object sender, System.EventArgs args)
	{
	}
	
	public void OnFailToReceiveBannerAd(System.Object sender, NendAdErrorEventArgs args)
	{
	}
	
	public void OnDismissScreen(System.Object sender, System.EventArgs args)
	{
	}
}
