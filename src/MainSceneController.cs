/*
 * Runs the main menu. At start it sets the share link, activates achievements and registers a
 * callback that passes the push-notification id to LevelSaving. Its buttons play a tap sound and
 * then share a screenshot, open achievements or open the leaderboard, and Update tracks idle time.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MainSceneController : MonoBehaviour
{

    private string nativeShareText;

    void Start()
    {
        StaticClass.nativeShareLink = "https://play.google.com/store/apps/details?id=com.quasavex.wordtonic";
        AchievementHandler.Activate();
        OneSignal.IdsAvailable(id => LevelSaving.oneSignalId = id);
    }

    public void CallNativeShare()
    {
        SoundManager.instance.PlayTap();
        StartCoroutine(TakeSSAndShare());
    }
    
    private IEnumerator TakeSSAndShare()
    {
        // Waiting for the end of the frame lets rendering finish, so ReadPixels captures the
        // completed screen.
        yield return new WaitForEndOfFrame();
        
        Texture2D ss = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false );
        ss.ReadPixels( new Rect(0, 0, Screen.width, Screen.height), 0, 0 );
        ss.Apply();
        
        string filePath = Path.Combine( Application.temporaryCachePath, "WordTonicShareImage.png" );
        // Each share overwrites the same file in the temporary cache.
        File.WriteAllBytes(filePath, ss.EncodeToPNG());

        // To avoid memory leaks
        Destroy( ss );

        new NativeShare().AddFile( filePath )
            .SetSubject( "Word Tonic" ).SetText( "Help me find this Word - \n " + StaticClass.nativeShareLink)
            .Share();
    }

    public void ShowAchievements()
    {
        SoundManager.instance.PlayTap();
        AchievementHandler.ShowAchievements();
    }
    public void ShowLeaderboard()
    {
        SoundManager.instance.PlayTap();
        
        LeaderboardHandler.ShowLeaderboard();
    }
    [SerializeField] public float idleCounter = 0;
    void Update()
    {
        if(Input.anyKeyDown)
            idleCounter = 0;
        else
            idleCounter += Time.deltaTime;
        
        // idleCounter adds up seconds, so 1800 means 30 minutes with no key-down; after that the
        // timeout is set every frame until a key-down resets the counter.
        if(idleCounter >= 1800)
            Screen.sleepTimeout = 0;
    }
}
