/*
 * Drives a game screen's social features through the Facebook SDK. It starts the SDK on wake,
 * freezes game time while the SDK hides the game, and routes one button to either login or an app
 * request. The PlayerPrefs keys FBLINK and FBINVITE record which step the player has finished.
 * Start reads these keys to set labels, and the login, share and request callbacks write them on
 * success, then show the hint popup and add hints. FBConfigure marks whether user data was
 * uploaded under the login's user ID.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>
/// Target for JsonUtility when parsing a share result's raw JSON; only cancelled and posted are
/// read, and fields absent from the JSON stay false.
/// </summary>
[System.Serializable]
public class FacebookRespose
{
    public bool cancelled;
    public bool posted;
}

public class FaceBookController : MonoBehaviour
{
    public Text FBButtonText;
    public Text plus2Text;
    public GameObject plus10text;
    public GameObject levelSaving;
    public GameObject fbButtonShare;
    /// <summary>
    /// Runs before Start, so initialization is requested as soon as the object loads; if the SDK is
    /// already initialized, only the app activation event is sent.
    /// </summary>
    void Awake()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    /// <summary>
    /// Invoked by FB.Init; IsInitialized is checked again so the activation event is sent only
    /// after a successful start.
    /// </summary>
    private void InitCallback()
    {

        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Passed to FB.Init as the hide handler: timeScale 0 stops scaled time while an SDK view
    /// covers the game, and 1 restores normal speed.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Without FBLINK this starts the same read and publish logins as the button, both reporting to
    /// AuthCallback. Once linked it builds a share link naming the active category, with '1'
    /// characters trimmed from both ends, e.g. "Animals1" becomes "Animals".
    /// </summary>
    public void FacebookShare()
    {
        if (!PlayerPrefs.HasKey("FBLINK"))
        {

            List<string> permissions = new List<string>() { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(permissions, AuthCallback);

            // Login with publish permissions
            List<string> publishPermissions = new List<string>() { "publish_to_groups" };
            FB.LogInWithPublishPermissions(publishPermissions, AuthCallback);
        }
        else
        {
            string hyperlink = "Word Tonic : Word Search & Word Guess Brain Game";
            Uri imagelink = new Uri("http://www.wordgame.example/word_tonic/img/fb_share.png");

            string customMessege = "I just completed " + GameManager1.Instance.GetCategoryInfo(GameManager1.Instance.ActiveCategory).name.Trim('1')+ " in Word Tonic. I am becoming a real word master. Can you do it too? {Play FREE}";
            // Each query value goes through Uri.EscapeDataString so spaces, ampersands and the
            // braces in the message cannot break the query string; the result arrives in
            // FBShareCallback.
            FB.ShareLink(new Uri("http://www.wordgame.example/word_tonic/fbshare.php?img=" + Uri.EscapeDataString(imagelink.ToString()) + "&title=" + Uri.EscapeDataString(hyperlink) + "&desc=" + Uri.EscapeDataString(customMessege)), string.Empty, string.Empty, null, FBShareCallback);
        }
    }

    void FBShareCallback(IShareResult result)
    {
        Debug.Log(result.RawResult);
        Debug.Log("result.Cancelled" + result.Cancelled + " String.IsNullOrEmpty(result.Error)" + !String.IsNullOrEmpty(result.Error));
        Debug.Log("result.PostId" +result.PostId );
        // Only a true posted flag rewards the share: it sets FBLINK, shows the popup with 2 and
        // adds 2 hints.
        FacebookRespose data = JsonUtility.FromJson<FacebookRespose>(result.RawResult);
        Debug.Log(data.cancelled);
        Debug.Log(data.posted);
        if (data.posted)
        {
            PlayerPrefs.SetInt("FBLINK", 1);
            UIScreenController.Instance.Show("hintpopup", false, false, true, Tween.TweenStyle.EaseOut, null, 2);

            GameManager1.Instance.AddHint(2);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Unlinked players see the link offer with the share button hidden. Linked players who
        // have not invited see the invite offer with the share button shown. After both steps the
        // labels keep their scene values.
        if (!PlayerPrefs.HasKey("FBLINK"))
        {
            FBButtonText.text = "Link +10";
            plus2Text.text = "+10";
            fbButtonShare.SetActive(false);
        }
        else
        {
            if (!PlayerPrefs.HasKey("FBINVITE"))
            {
                FBButtonText.text = "Invite +5";
                plus2Text.text = "+2";
                fbButtonShare.SetActive(true);
            }
        }
        // Seeds FBConfigure with 0 so AuthCallback's GetInt checks have a defined starting value;
        // 1 means user data was already uploaded.
        if (!PlayerPrefs.HasKey("FBConfigure"))
        {
            PlayerPrefs.SetInt("FBConfigure", 0);
        }

    }
    /// <summary>
    /// Uses the same keys as Start. Without FBLINK it logs in; with FBLINK but no FBINVITE it sends
    /// an app request rewarding 5 hints; once both keys exist, a click does nothing.
    /// </summary>
    public void OnFbButtonClick()
    {
        if (!PlayerPrefs.HasKey("FBLINK"))
        {
            //Login for link
            List<string> permissions = new List<string>() { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(permissions, AuthCallback);

            // Login with publish permissions
            List<string> publishPermissions = new List<string>() { "publish_to_groups" };
            FB.LogInWithPublishPermissions(publishPermissions, AuthCallback);
        }
        else
        {
            if (!PlayerPrefs.HasKey("FBINVITE"))
            {
                //App Invite
                FB.AppRequest("Come play this great game!",
                                null, null, null, null, null, null,
                                result =>
                                {
                                    Debug.Log(result.RawResult);
                                    // A cancelled request or any non-empty error text counts as
                                    // failure and grants nothing.
                                    if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
                                    {
                                        Debug.Log("Not invited");
                                    }
                                    else
                                    {
                                        // FBINVITE is set, so only the first successful request
                                        // grants the 5 hints.
                                        PlayerPrefs.SetInt("FBINVITE", 1);
                                        UIScreenController.Instance.Show("hintpopup", false, false, true, Tween.TweenStyle.EaseOut, null, 5);

                                        GameManager1.Instance.AddHint(5);
                                    }
                                });
            }
        }
    }
    /// <summary>
    /// Rewards 10 hints and hides plus10text for a successful invite result, but only while
    /// FBINVITE is unset, so repeated results add nothing.
    /// </summary>
    void AppInviteCallback(Facebook.Unity.IAppInviteResult result)
    {
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
        }
        else
        {
            if (!PlayerPrefs.HasKey("FBINVITE"))
            {
                PlayerPrefs.SetInt("FBINVITE", 1);
                UIScreenController.Instance.Show("hintpopup", false, false, true, Tween.TweenStyle.EaseOut, null, 10);

                GameManager1.Instance.AddHint(10);
                plus10text.SetActive(false);

            }
        }
    }




    /// <summary>
    /// Both login calls report here, so it can run twice per click; FB.IsLoggedIn, not the result
    /// argument, decides success.
    /// </summary>
    void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            // AccessToken class will have session details
            AccessToken accessToken = AccessToken.CurrentAccessToken;
            // Print current access token's User ID
            Debug.Log(accessToken.UserId);

            // Print current access token's granted permissions
            foreach (string perm in accessToken.Permissions)
            {
                Debug.Log(perm);
            }
            // When FBConfigure is already 1 the upload has happened, so the ID is only handed to
            // LevelSaving.
            if (PlayerPrefs.GetInt("FBConfigure") == 1)
            {
                LevelSaving.userID = accessToken.UserId;
            }

            // FBLINK guards the link reward, so a second callback or a later login does not grant
            // the 10 hints again.
            if (!PlayerPrefs.HasKey("FBLINK"))
            {


                PlayerPrefs.SetInt("FBLINK", 1);

                FBButtonText.text = "Invite +5";
                
                plus2Text.text = "+2";
                fbButtonShare.SetActive(true);
                // Linking grants the 10 hints the button offers, before the upload so the server keeps them.
                UIScreenController.Instance.Show("hintpopup", false, false, true, Tween.TweenStyle.EaseOut, null, 10);
                GameManager1.Instance.AddHint(10);
                // Only the first configuration uploads data: InstalledJust is cleared, the ID is
                // stored as FBID, and FBConfigure becomes 1 so later logins skip this block.
                if(PlayerPrefs.GetInt("FBConfigure")==0)
                {
                    PlayerPrefs.SetInt("InstalledJust", 0);
                    GameManager1.Instance.UploadUserData(accessToken.UserId);
                    PlayerPrefs.SetString("FBID", accessToken.UserId);

                    PlayerPrefs.SetInt("FBConfigure", 1);
                }
                

                LevelSaving.userID = accessToken.UserId;
            }




        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }
}
