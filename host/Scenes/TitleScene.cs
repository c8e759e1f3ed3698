using UnityEngine;

public static partial class Scenes
{
	static void TitleScene()
	{
		Camera();
		var title = Build.Script<TitleScript>("TitleScript");
		title.gameObject.AddComponent<tk2dSprite>();
		title.shareSocial = Build.Script<ShareSocial>("ShareSocial");

		var banner = Build.Obj("NendAdBanner");
		banner.AddComponent<NendUnityPlugin.AD.NendAdBanner>();
		title.nendAdBanner = Build.Script<NendBannerManagerScript>("NendBannerManager");

		var webView = Build.Obj("WebView");
		webView.AddComponent<WebViewBehavior>();
		title.imobileAdNative = webView.AddComponent<WebViewScript>();

		// The debug panel starts closed; its cancel button is the title's too.
		var debug = Build.Script<controDebug>("objDebug");
		title.objDebug = debug.gameObject;
		debug.listBtnDebug = Build.Blanks("btnDebug", 4, debug.transform);
		debug.btnCancel = title.buttonCancelDebug = Build.Blank("buttonCancelDebug", debug.transform);
		title.dialogAppNotInstalled = Build.Blank("dialogAppNotInstalled", title.transform);
		title.textAppNotInstalled = Build.Blank("textAppNotInstalled", title.dialogAppNotInstalled.transform).GetComponent<TextMesh>();
		debug.gameObject.SetActive(false);

		// The ad scripts that no code places: the i-mobile and SMAAD banners, the SMAAD
		// interstitial, and the layout helpers.
		Build.Script<ImobileAdBanner>("ImobileAdBanner");
		Build.Script<GmoAdBanner>("GmoAdBanner").gameObject.AddComponent<SpriteRenderer>();
		Build.Script<GmoAdInterstitial>("GmoAdInterstitial");
		Build.Script<SmaADMediaSampleScript>("SmaADMediaSample");
		Build.Script<ExistingDBScript>("ExistingDB");
		Build.Script<ScaleScreen>("Background");
		Build.Script<ScaleScript>("ScaleButton");
		Build.FillAll();
	}
}
