/*
 * Drives the in-app store screen. Purchase buttons pass a product index to Purchaser, and the
 * video button asks AdManager for a rewarded video. That button is locked for 15 minutes after a
 * video. OnEnable reads the last video time, stored as ticks under the "RewardedVideo" PlayerPrefs
 * key, and sets the button, countdown text and icon; Update then keeps the countdown current until
 * the gap passes. showInAppScreen and OnClosing open and close the screen and the blurred
 * background, and OnClosing marks the screen the player came from as active again.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.Networking;

public class InAppPurchase : UIScreen
{
    public static InAppPurchase Instance;
    public static bool appcall = false;
    [SerializeField]
    private RectTransform MainScreen;
    [SerializeField]
    private GameObject InApp;
    [SerializeField]
    private GameObject blurbg;
    [SerializeField]
    private Button ButtonVideo;
    [SerializeField]
    private Text timeText;
    private string categoryName = "inapp";
    public Text Text20;
    public Text Text50;
    public Text Text150;
    public Text Text500;
    public Text TextRemoveAd;
    [SerializeField]
    private GameObject icon;

    private long lastvideoticks,ticks,diff;
    /// <summary>
    /// One minute in ticks, so 15 * mintick is the 15-minute gap between rewarded videos.
    /// </summary>
    private long mintick = System.TimeSpan.TicksPerMinute;
    public static string lastvideoplayerprefs;

    void Awake()
    {
        // Set on Awake, so other scripts can reach this screen through Instance only after this
        // object has woken once.
        Instance = this;
    }

    public static long ConvertDateTimeToTicks(System.DateTime dtInput)
    {
        return dtInput.Ticks;
    }
    public static System.DateTime ConvertTicksToDateTime(long lticks)
    {
        return new System.DateTime(lticks);
    }
    
    /// <summary>
    /// Once 15 minutes have passed since the last video, the button and icon come back as OnEnable
    /// shows them.
    /// </summary>
    void Update()  //Decreasing Timer
    {
        diff = ConvertDateTimeToTicks(System.DateTime.Now) - lastvideoticks;

        if (diff > (15 * mintick))
        {
            ButtonVideo.interactable = true;
            timeText.gameObject.SetActive(false);
            icon.SetActive(true);
            return;
        }
        // The remaining ticks become a DateTime near year 1, so its Minute and Second fields read
        // as the time left; for example, 3 min 5 s left gives Minute 3 and Second 5.
        long remainingTicks = (15 * mintick) - (ConvertDateTimeToTicks(System.DateTime.Now) - lastvideoticks);
        System.DateTime remaining = ConvertTicksToDateTime(remainingTicks);


        // The four cases pad each part below 10 with a zero, so 3 min 5 s shows as "03:05" and 12
        // min 4 s as "12:04".
        if (remaining.Minute >= 10 && remaining.Second >= 10)
        {
            timeText.text = string.Format(" {0}:{1}", remaining.Minute, remaining.Second);
        }
        if (remaining.Minute < 10 && remaining.Second >= 10)
        {
            timeText.text = string.Format("0{0}:{1}", remaining.Minute, remaining.Second);
        }
        if (remaining.Minute >= 10 && remaining.Second < 10)
        {
            timeText.text = string.Format("{0}:0{1}", remaining.Minute, remaining.Second);
        }
        if (remaining.Minute < 10 && remaining.Second < 10)
        {
            timeText.text = string.Format("0{0}:0{1}", remaining.Minute, remaining.Second);
        }
    }
    void Start()
    {
        InApp.SetActive(false);
    }
    IEnumerator BGShrinking()
    {
        int i = 0;
        // Each step takes 0.006 off every axis until x reaches 0.9 or less, which from a scale of
        // 1.0 takes about 17 steps.
        while (MainScreen.localScale.x > 0.9f)
        {
            MainScreen.localScale = new Vector3(MainScreen.localScale.x - 0.006f, MainScreen.localScale.y - 0.006f, MainScreen.localScale.z - 0.006f);

            // The coroutine yields only on every AnimationSpeed-th step, so a larger
            // AnimationSpeed runs more scale steps within one frame.
            if (i % UIScreenController.Instance.AnimationSpeed == 0)
            {
                yield return null;
            }
            i++;

        }
    }
    IEnumerator BGExpanding()
    {
        int i = 0;
        // Grows the scale by the same 0.006 step and stops only once x passes 1.0, so the scale
        // can end slightly above 1.
        while (MainScreen.localScale.x <= 1.0f)
        {
            MainScreen.localScale = new Vector3(MainScreen.localScale.x + 0.006f, MainScreen.localScale.y + 0.006f, MainScreen.localScale.z + 0.006f);

            if (i % UIScreenController.Instance.AnimationSpeed == 0)
            {
                yield return null;
            }
            i++;

        }
    }
    void OnEnable()
    {
        StartCoroutine("BGShrinking");
        lastvideoplayerprefs = PlayerPrefs.GetString("RewardedVideo");

        // With no saved time, the last video counts as one minute after DateTime.MinValue, so diff
        // is far beyond 15 minutes and the video is offered at once.
        if (lastvideoplayerprefs == string.Empty)
        {
            lastvideoticks = mintick;
        }
        else
        {

            // Int64.Parse throws if the stored string is not a whole number.
            lastvideoticks = System.Int64.Parse(lastvideoplayerprefs);
        }

            diff = ConvertDateTimeToTicks(System.DateTime.Now) - lastvideoticks;

            if (diff > (15 * mintick))
            {
                ButtonVideo.interactable = true;
            timeText.gameObject.SetActive(false);
            icon.SetActive(true);


        }
            else
            {
                ButtonVideo.interactable = false;
            timeText.gameObject.SetActive(true);
            icon.SetActive(false);
        }
    }
    
    public int l = 0;
    public override void OnShowing(object data)
    {
        
    }

    public void OnPurchaseClick20(int index)
    {
        Debug.Log("20:" + index);
        // The index comes from the button's UI event and is passed on to Purchaser unchanged.
        Purchaser.instance.BuyProduct(index);
    }

    public void OnPurchaseClick50(int index)
    {
        Purchaser.instance.BuyProduct(index);
    }

    public void OnPurchaseClick150(int index)
    {
        Purchaser.instance.BuyProduct(index);
    }

    public void OnPurchaseClick500(int index)
    {
        Purchaser.instance.BuyProduct(index);
    }
    public void OnPurchaseRemoveAd()
    {
        // Remove-ads always buys product index 4.
        Purchaser.instance.BuyProduct(4);
    }
    
    public void OnWatchVideoClick()
    {
        AdManager.instance.watchVideo();
        
    }
    public void showInAppScreen()
    {
        if (UIScreenMain.instance.inmainscreen == true && UIScreenMain.instance.frommainscreen == true)
        {
        }
        if (UIScreenGame.ingamescreen == true && GameManager1.Instance.fromGameScreen == true)
        {
        }


        SoundManager.instance.PlayTap();
        UIScreenController.Instance.Show(categoryName, false, false, true, Tween.TweenStyle.EaseIn, null, null);
        // Activating an inactive object runs OnEnable, which starts the shrink and reloads the
        // video cooldown.
        gameObject.SetActive(true);
        blurbg.SetActive(true);
    }
    public void OnClosing()
    {
        SoundManager.instance.PlayTap();
        // Each block applies only to the screen the store was opened from, and clears that
        // screen's "from" flag.
        if (UIScreenMain.instance.inmainscreen == false && UIScreenMain.instance.frommainscreen == true)
        {
            UIScreenMain.instance.inmainscreen = true;
            UIScreenGame.ingamescreen = false;
            UIScreenMain.instance.frommainscreen = false;
        }
        if (UIScreenGame.ingamescreen == false && GameManager1.Instance.fromGameScreen == true)
        {
            UIScreenGame.ingamescreen = true;
            UIScreenMain.instance.inmainscreen = false;
            GameManager1.Instance.fromGameScreen = false;
        }
        UIScreenMain.instance.ExpandBG();
        GetComponent<UIController>().Hide();
        blurbg.SetActive(false);
    }
}
