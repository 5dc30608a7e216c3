/*
 * Checks the game's exchange with GameServer: the record that a start loads, sign-in under a
 * linked Facebook id, the network error and offline mode, uploads kept for a later start, and the
 * push id sent with the uid. Upload posts a record straight to the server's upload route, so a
 * test can seed it before Start.
 */
using UnityEngine;
using Xunit;

public class ServerTests : SceneTest
{
    private static void Upload(string uid, string hints, string completed)
    {
        var form = new WWWForm();
        form.AddField("uid", uid);
        form.AddField("hints", hints);
        form.AddField("completed", completed);
        // Only the effect on the server matters here; the response is never read.
        new WWW(ServerURL.address + "upload", form);
    }

    [Fact]
    public void SignInLoadsTheDevicesRecordIntoTheMainMenu()
    {
        Upload(SystemInfo.deviceUniqueIdentifier, "7", "{\"Fruits\":[0,1,2,3],\"Sports\":[0,1]}");
        Start();
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, LevelSaving.userID);
        Assert.Equal(7, Hints);
        Assert.Equal(7, PlayerPrefs.GetInt("hints"));
        Assert.Equal("50%", Text("ProgressRing.percentText"));
    }

    [Fact]
    public void LinkedPlayerSignsInWithTheFacebookIdAndAnEmptyRecordChangesNothing()
    {
        Upload("fb-1", "4", "{}");
        PlayerPrefs.SetInt("FBLINK", 1);
        PlayerPrefs.SetString("FBID", "fb-1");
        Start();
        Assert.Equal("fb-1", LevelSaving.userID);
        Assert.Equal(4, Hints);
        PlayerPrefs.SetInt("FBLINK", 0);
        // With the link flag cleared, sign-in goes back to the device id, and the 4 hints kept in
        // PlayerPrefs stay.
        Restart();
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, LevelSaving.userID);
        Assert.Equal(4, Hints);
    }

    [Fact]
    public void WithoutTheServerTheNetworkErrorShowsUntilOfflineMode()
    {
        string address = ServerURL.address;
        // Nothing listens on loopback port 1, so the login request fails. The finally block
        // restores the address so later tests reach the server.
        ServerURL.address = "http://127.0.0.1:1/";
        try
        {
            Start();
        }
        finally
        {
            ServerURL.address = address;
        }
        Assert.True(Shown("LevelSaving.networkErrorPopUp"));
        // Losing reachability switches offline mode on within the wait, and getting it back
        // switches it off. Only SetofflineMode keeps it on and hides the popup.
        Application.internetReachability = NetworkReachability.NotReachable;
        Run("wait 0.05");
        Assert.Equal(1, LevelSaving.offlineMode);
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Run("wait 0.05");
        Assert.Equal(0, LevelSaving.offlineMode);
        Run("LevelSaving.SetofflineMode", "wait 0.05");
        Assert.False(Shown("LevelSaving.networkErrorPopUp"));
        Assert.Equal(1, LevelSaving.offlineMode);
    }

    [Fact]
    public void UploadKeepsHintsAndLevelsForTheNextStart()
    {
        PlayerPrefs.SetString("completed", "{\"Sports\":[1]}");
        Start();
        Run("GameManager1.AddHint 12", "LevelSaving.UploadUserData");
        Assert.Contains("\"hints\":\"12\"", ServerRecord(SystemInfo.deviceUniqueIdentifier));
        // Wiping PlayerPrefs leaves the server as the only source, so the 12 hints and the single
        // Sports level seen after the restart must come from the upload.
        PlayerPrefs.UseFile(null);
        Restart();
        Assert.Equal(12, Hints);
        Assert.Equal("8%", Text("ProgressRing.percentText"));
    }

    [Fact]
    public void PushIdReachesTheServerWithTheUid()
    {
        Start();
        // The push id is still empty straight after start-up, so the short wait lets it arrive and
        // be sent.
        Run("wait 0.05");
        Assert.NotEmpty(LevelSaving.oneSignalId);
        Assert.Contains("\"onesignalid\":\"" + LevelSaving.oneSignalId + "\"", ServerRecord(SystemInfo.deviceUniqueIdentifier));
    }
}
