/*
 * Shares content to social apps from a Unity scene and grants a once-per-day reward for a
 * completed feed post. A feed share stores its four link fields, then runs SDK initialization,
 * login if needed, and a feed dialog. The dialog's callback shows the native ad view and records
 * the share day in PlayerPrefs. Text shares and install checks call static methods of a Java
 * class, passing the current Android activity. Two helpers test network reachability with blocking
 * HTTP requests.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System;
using System.Net.NetworkInformation;
using Facebook.MiniJSON;
using System.Linq;
using UnityEngine.Advertisements;

public class ShareSocial : MonoBehaviour
{
    /// <summary>
    /// Set by ShareFace and read later by ShareFriendFB, because the init and login callbacks carry
    /// no share data.
    /// </summary>
    string linkFBPictureShare;
    string linkFBShare;
    string linkFBNameShare;
    string linkFBDescriptionShare;

    public Texture2D imageShareTwitter;

    public WebViewScript imobileAdNative;

    void FBComplete()
    {
        print("Init complete!");
    }
 
    public void ShareFace (string linkPictureShare, string linkShare, string linkNameShare, string linkDescriptionShare)
    {
        linkFBPictureShare = linkPictureShare;
        linkFBShare = linkShare;
        linkFBNameShare = linkNameShare;
        linkFBDescriptionShare = linkDescriptionShare;
        // When the SDK is already initialized, SetInit runs at once; otherwise FB.Init calls it
        // when done and calls OnHideUnity when the game's visibility changes.
        if (FB.IsInitialized)
        {
            SetInit();
        }
        else
        {
            FB.Init(SetInit, OnHideUnity);
        }
    }

    /// <summary>
    /// Freezes game time while the SDK covers the game and restores normal speed when the game is
    /// shown again.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // start the game back up - we're getting focus again
            Time.timeScale = 1;
        }
    }
    private void SetInit()
    {

        if (FB.IsLoggedIn)
        {
            ShareFriendFB ();
        }
        else
        {
            FBLogin ();
        }
    }

    void FBLogin()
    {
        // Asks only for the email permission; AuthCallBack continues the share after login.
        FB.Login("email", AuthCallBack);
    }

    void AuthCallBack(FBResult result)
    {

        // Any login error ends the flow silently, so no dialog opens and no reward is given.
        if (result.Error == null)
        {
            ShareFriendFB ();
        }
    }

    void ShareFriendFB ()
    {
        string pictureShare = linkFBPictureShare;
        string desTextShare = linkFBDescriptionShare;
        // Only the link, name, description and picture are filled; the other string arguments stay
        // empty.
        FB.Feed(
            string.Empty,
            this.linkFBShare, 
            linkFBNameShare , 
            string.Empty,
            desTextShare,
            pictureShare ,
            string.Empty, 
            string.Empty,
            string.Empty,
            string.Empty,
            null, 
            Callback
        );
    }

    void Callback(FBResult result)
    {
        // The ad view is shown before the result is parsed, so it appears whether the share
        // succeeded, failed or was cancelled.
        imobileAdNative.Show ();

        var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
        object obj = 0;

        // A reward needs a non-empty JSON object without a cancelled key; text that does not parse
        // to an object gives a null dict and skips the reward.
        if (dict != null && dict.Count > 0 && !dict.TryGetValue("cancelled", out obj))
        {
            // With no stored day, this is the first rewarded share, so it is rewarded at once.
            if(!PlayerPrefs.HasKey("day_share"))
            {
                PlayerPrefs.SetInt("year_share", DateTime.Today.Year);
                PlayerPrefs.SetInt("month_share", DateTime.Today.Month);
                PlayerPrefs.SetInt("day_share", DateTime.Today.Day);
                // DateTime.Today is midnight, so hour, minute and second are always stored as zero
                // and only the date parts matter.
                PlayerPrefs.SetInt("hour_share", DateTime.Today.Hour);
                PlayerPrefs.SetInt("minute_share", DateTime.Today.Minute);
                PlayerPrefs.SetInt("second_share", DateTime.Today.Second);
                // Adds one to the current count of support item 5.
                int soLuongIqSupport = Common.ds.GetItemSupport(5).ElementAt(0).HasItem;
                Common.ds.UpdateSoLuongItemSupport(5, soLuongIqSupport + 1);
            }
            else
            {
                var yearDB = PlayerPrefs.GetInt("year_share");
                var monthDB = PlayerPrefs.GetInt("month_share");
                var dayDB = PlayerPrefs.GetInt("day_share");
                var hourDB = PlayerPrefs.GetInt("hour_share");
                var minuteDB = PlayerPrefs.GetInt("minute_share");
                var secondDB = PlayerPrefs.GetInt("second_share");
                // Rebuilds the last rewarded date from the six stored fields.
                DateTime dateTimeSaveTLE = new DateTime(yearDB, monthDB, dayDB, hourDB, minuteDB, secondDB);
                // For example, a stored date and today that share day, month and year give false,
                // so a second share on the same day is not rewarded.
                if(CheckDifferenceDay(dateTimeSaveTLE, DateTime.Today))
                {
                    PlayerPrefs.SetInt("year_share", DateTime.Today.Year);
                    PlayerPrefs.SetInt("month_share", DateTime.Today.Month);
                    PlayerPrefs.SetInt("day_share", DateTime.Today.Day);
                    PlayerPrefs.SetInt("hour_share", DateTime.Today.Hour);
                    PlayerPrefs.SetInt("minute_share", DateTime.Today.Minute);
                    PlayerPrefs.SetInt("second_share", DateTime.Today.Second);
                    int soLuongIqSupport = Common.ds.GetItemSupport(5).ElementAt(0).HasItem;
                    Common.ds.UpdateSoLuongItemSupport(5, soLuongIqSupport + 1);
                }
            }
        }
    }


    /// <summary>
    /// Compares only calendar fields, so any two times on the same date count as the same day,
    /// whatever their order.
    /// </summary>
    bool CheckDifferenceDay (DateTime timeStart, DateTime timeEnd)
    {
        if (timeStart.Day == timeEnd.Day && 
            timeStart.Month == timeEnd.Month &&
            timeStart.Year == timeEnd.Year
       )
        {
            return false;
        }
        return true;
    }
    public bool CheckTwitterInstalled()
    {
        if (CheckAppInstalled("com.twitter.android"))
        {
            return true;
        }
        return false;
    }

    public void ShareTwitter(string textShare)
    {
        // Sends the text together with the imageShareTwitter texture through the native share
        // plugin, tagged with the short key.
        AndroidSocialGate.StartShareIntent ("Share Twitter", textShare, imageShareTwitter, "twi");
    }


    public bool CheckLineInstalled()
    {
        if (CheckAppInstalled("jp.naver.line.android"))
        {
            return true;
        }
        return false;
    }

    public void ShareLine(string textShare)
    {
        ShareSocialNative("jp.naver.line.android", textShare);
    }


    /// <summary>
    /// Blocks the calling thread until the request finishes or fails; any exception, including
    /// having no network, returns false.
    /// </summary>
    public bool CheckConnectInternet()
    { 
        try
        {
            using (var client = new System.Net.WebClient())
                using (var stream = client.OpenRead("http://www.google.com")) 
                {
                    return true;
                }
        }
        catch
        {
            return false;
        }
    }

    bool CheckConnection(String URL)
    {
        try
        {
            System.Net.HttpWebRequest objRequest = (System.Net.HttpWebRequest)
            System.Net.WebRequest.Create(URL);
            // Timeout is in milliseconds, so an unanswered request fails after five seconds and
            // returns false.
            objRequest.Timeout = 5000;
            objRequest.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
            System.Net.HttpWebResponse objResponse = (System.Net.HttpWebResponse)objRequest.GetResponse();
            // Only an OK status counts as reachable.
            if (objResponse.StatusCode == System.Net.HttpStatusCode.OK)
                return true;
            else
                return false;
        }
        catch
        {
            return false;
        }
    }


    /// <summary>
    /// Gets the current activity from UnityPlayer and asks the Java helper whether the package is
    /// installed; this works only on an Android player.
    /// </summary>
    bool CheckAppInstalled(string appName)
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass cls_CallJavaFunction = new AndroidJavaClass("com.mitenex.shareintent.ShareIntentActivity");
        bool checkApp = cls_CallJavaFunction.CallStatic<bool>("checkAppInstalled", appName, currentActivity);
        return checkApp;
    }

    /// <summary>
    /// Uses the same Java helper to share plain text to the given package.
    /// </summary>
    void ShareSocialNative(string appName, string textShare)
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass cls_CallJavaFunction = new AndroidJavaClass("com.mitenex.shareintent.ShareIntentActivity");
        cls_CallJavaFunction.CallStatic("shareText", appName, textShare, currentActivity);
    }

    void ShareTwitterImage(string textShare)
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass cls_CallJavaFunction = new AndroidJavaClass("com.mitenex.shareintent.ShareIntentActivity");
        // This call passes the activity first and the text second, unlike shareText.
        cls_CallJavaFunction.CallStatic("shareTwiterImage", currentActivity, textShare);
    }
}
