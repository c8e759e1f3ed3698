using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The help strip and its buttons, and the banner. NendBannerManagerScript is created before
	/// HelpScript, so its Start finds the banner before HelpScript.Start shows it.
	/// </summary>
	static void HelpScene()
	{
		Camera();
		var banner = Build.Obj("NendAdBanner");
		banner.AddComponent<NendUnityPlugin.AD.NendAdBanner>();
		var bannerManager = Build.Script<NendBannerManagerScript>("NendBannerManager");
		var help = Build.Script<HelpScript>("HelpScript");
		help.nendAdBanner = bannerManager;
		// Nine pages 7.5 apart: the strip starts at -1.75 and ends at -61.75, which the script's
		// bounds (-56, -9) and its first/last checks ((int)x == -1, -61) fit.
		help.helpContent = Build.Obj("helpContent");
		help.helpContent.transform.position = new Vector3(-1.75f, 0f, 0f);
		Build.FillAll();
	}
}
