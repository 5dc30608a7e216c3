/*
 * Picks a player id at startup and registers it with the backend. Awake uses the stored FBID when
 * FBLINK is 1 and the device identifier otherwise, then starts InsertOrFetchUser. That coroutine
 * posts the id to LoginURL and either passes the reply to GameManager1 or shows the network error
 * pop-up. Start launches SendOneSignalID, which waits for oneSignalId to be filled and then posts
 * both ids. offlineMode is shared static state, set by the fetch result, by the player's offline
 * choice and by reachability checks each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class LevelSaving : MonoBehaviour
{
    /// <summary>
    /// Only the first instance is stored here; later instances still run their own Awake and
    /// coroutines.
    /// </summary>
    public static LevelSaving levelSavingInstance;
    public GameObject networkErrorPopUp;
    public static int offlineMode;
    public static int enter;
    public static string userID = string.Empty;
    public static string oneSignalId = string.Empty; 
    private bool offlineChosen;

    private void Awake()
    {
        if (levelSavingInstance == null)
        {
            levelSavingInstance = this;
        }
        enter = 1;
        // Creates the FBID key with an empty value on first launch, so the key exists from then
        // on.
        if(!PlayerPrefs.HasKey("FBID"))
        {
            PlayerPrefs.SetString("FBID", string.Empty);
        }
        if(PlayerPrefs.GetInt("FBLINK")==1)
        {
            userID = PlayerPrefs.GetString("FBID");
            
        }
        else
        {
            userID = SystemInfo.deviceUniqueIdentifier;
        }
        Debug.Log("@@@@@@@@@@@@@@>>>>>>>>>>" + userID);
        
        StartCoroutine(InsertOrFetchUser());
    }
    private void Start()
    {
        StartCoroutine(SendOneSignalID());
    }
    
    private void Update()
    {
        // Re-evaluated every frame, so this overrides what a successful fetch wrote; offline mode
        // chosen through SetofflineMode stays while the network is up.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            offlineMode = 1;
        }
        else if (!offlineChosen)
        {
            offlineMode = 0;
        }
    }
    public IEnumerator SendOneSignalID()
    {
        // Checks once per frame; MainSceneController fills oneSignalId from its
        // OneSignal.IdsAvailable callback.
        while (oneSignalId == null || oneSignalId==string.Empty)
        {
            yield return null;
        }
        WWWForm form = new WWWForm();
        form.AddField("uid", userID);
        form.AddField("onesignalid", oneSignalId);
        Debug.Log("userID "+ userID+" onesignal "+oneSignalId);
        WWW w = new WWW(SendOneSignal.requestURL, form);
        yield return w;
        Debug.Log(w.text);
    }
    public IEnumerator InsertOrFetchUser()
    {
        // userID is empty when FBLINK is 1 and the stored FBID is empty; in that case the request
        // waits here until something sets userID.
        while (userID==null || userID==string.Empty)
        {
            yield return null;
        }
        Debug.Log(userID);
        WWWForm form = new WWWForm();
        form.AddField("uid", userID);
        WWW w = new WWW(LoginURL.requestURL, form);
        yield return w;
        Debug.Log(w.text);
        // On any request error the reply is not parsed, and offlineMode keeps whatever Update last
        // assigned.
        if (w.error != null)
        {
            Debug.Log("There is some error");
            networkErrorPopUp.SetActive(true);
        }
        else
        {
            offlineMode = 0;
            LoadUserData(w.text);
        }

    }
    public void SetofflineMode()
    {
        offlineMode = 1;
        // Keeps Update from setting offlineMode back to 0 while the network is reachable.
        offlineChosen = true;
        networkErrorPopUp.SetActive(false);
    }

    public void UploadUserData()
    {
        GameManager1.Instance.UploadUserData("N/A");
    }

    public void LoadUserData(string playerData)
    {
        GameManager1.Instance.LoadUserData(playerData);
    }
}
