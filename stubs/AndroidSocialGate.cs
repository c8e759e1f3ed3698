// Stand-in for the share sheet plugin (AndroidSocialGate): no device here. A share goes to an
// installed app whose package name holds the filter (AndroidJavaObject.installedPackages), and is
// printed, not sent.
using System.Linq;
using UnityEngine;

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern = "")
	{
		var app = AndroidJavaObject.installedPackages.FirstOrDefault(p => p.Contains(packageNamePattern));
		Engine.Log(app == null ? "Share sheet: no app for " + packageNamePattern : "Share " + caption + " to " + app + ": " + message);
	}
}
