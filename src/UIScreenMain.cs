/*
 * Runs the main menu screen. When shown, it reveals the progress items and buttons, fills the
 * progress ring with completion across non-daily categories, and picks a continue target. It then
 * fades in and, after a second, may open the daily reward popup based on the stored "playdate"
 * value. The button handlers hide icons, write "playdate" and hand off to the categories or game
 * screen through UIScreenController. Update places the bottom buttons by aspect and ad-free state
 * each frame, and on Escape opens the exit popup and shrinks the main screen; ExpandBG reverses
 * the shrink. A looping sprite animation from Resources plays while the object is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIScreenMain : UIScreen {
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static UIScreenMain instance = null;
    public GameObject bottombuttons;
    public GameObject ExitGamePopup;
    public RectTransform MainScreen;
    public GameObject Blurbg;

    public GameObject DailyRewardScreen;
    public GameObject HomeScreenButton;
    public GameObject GameScreenButtons;
    public GameObject RemoveAdsButton;
    public GameObject CategoryScreenScroll;
    public GameObject LevelScreenScroll;
    public Animator LogoAppearAnim;
    public GameObject HorizontalScroll;
    public GameObject PlayButton;
    public GameObject DailyPuzzleButton;
    
    public List<GameObject> Buttons;
    public List<GameObject> ProgressBarItems;
    [SerializeField] public ProgressRing progressRing;
   
    [SerializeField] public CurrentProgress progressRing2;

    public string continueBtnCategory;
    int continueBtnLevelIndex;
    /// <summary>
    /// Gates the Escape handling in Update; OnShowing sets it, and the category, continue and
    /// in-app handlers clear it.
    /// </summary>
    public bool inmainscreen = false;

     public bool frommainscreen = false;

    public Sprite[] fluidSpr;
    public Image showAnimImg;
    /// <summary>
    /// When true, FluidAnimation starts a fresh pass of itself after each full run through the
    /// frames.
    /// </summary>
    public bool isRepeating;
    /// <summary>
    /// Runs on every enable, so the sprites are reloaded and a new animation coroutine starts each
    /// time.
    /// </summary>
    void OnEnable()
    {
       LoadImages();
    }

    public IEnumerator FluidAnimation()
    {
        // One wait object is reused for every frame; a 0.0025s wait is shorter than a typical
        // frame, so about one sprite shows per rendered frame.
        WaitForSeconds wait = new WaitForSeconds(0.0025f);
        for (int i = 0; i < fluidSpr.Length; i++)
        {
            showAnimImg.sprite = fluidSpr[i];
            yield return wait;
        }

        if (isRepeating)    
        StartCoroutine(FluidAnimation());
    }

    public void LoadImages()
    {
        // Loads every Sprite under a Resources folder named LiquidAnimation; frames play in the
        // order LoadAll returns them.
        UnityEngine.Object[] objArray = Resources.LoadAll("LiquidAnimation", typeof(Sprite));
        fluidSpr = new Sprite[objArray.Length];
        for (int i = 0; i < objArray.Length; i++)
        {
            fluidSpr[i] = (Sprite)objArray[i];
        }
        StartCoroutine(FluidAnimation());
    }

    public override void OnShowing(object data) {
        // Shows every item, then hides indices 0, 2 and 4, so the list needs at least five
        // entries.
        for (int i = 0; i < ProgressBarItems.Count ; i++) {
            ProgressBarItems[i].GetComponent<UIController>().Show();
        }
        ProgressBarItems[0].GetComponent<UIController>().Hide();
        ProgressBarItems[2].GetComponent<UIController>().Hide();
        ProgressBarItems[4].GetComponent<UIController>().Hide();
        LogoAppearAnim.Play("LogoAppear");
        inmainscreen = true;
        StartCoroutine(IconsAppearing());

        int totalLevelCount = 0;
        int completeLevelCount = 0;
        // Skips the daily puzzle category; e.g. two categories of 10 levels with 5 completed gives
        // 5/20 = 0.25 on the ring.
        for (int i = 0; i < GameManager1.Instance.CategoryInfos.Count; i++) {
            var category = GameManager1.Instance.CategoryInfos[i];
            if (category.name == GameManager1.dailyPuzzleId)
                continue;
            totalLevelCount += category.levelInfos.Count;
            completeLevelCount += GameManager1.Instance.GetCompletedLevelCount(category);
        }

        progressRing.SetProgress((float)completeLevelCount / totalLevelCount);
       
        int value = 0;
        // Treated as a 0–100 integer and scaled at the CurrentProgress call, so 40 becomes 0.4; a
        // missing key leaves 0.
        if (PlayerPrefs.HasKey("_percent")) {
            value = PlayerPrefs.GetInt("_percent");
        }

        // With no active category, or with the daily puzzle active, scans categories in list order
        // and levels by index for the first incomplete one; the found flag lets the inner break
        // also end the outer loop.
        if (string.IsNullOrEmpty(GameManager1.Instance.ActiveCategory) ||
            GameManager1.Instance.ActiveCategory == GameManager1.dailyPuzzleId) {
            bool found = false;
            for (int i = 0; i < GameManager1.Instance.CategoryInfos.Count; i++) {
                var category = GameManager1.Instance.CategoryInfos[i];
                if (category.name == GameManager1.dailyPuzzleId)
                    continue;
                for (int j = 0; j < category.levelInfos.Count; j++) {
                    if (!GameManager1.Instance.IsLevelCompleted(category, j)) {
                        continueBtnCategory = category.name;
                        continueBtnLevelIndex = j;
                        found = true;
                        break;
                    }
                }
                if (found)
                    break;
            }
            // If every level is complete, falls back to the first CategoryInfos entry and level 0.
            if (!found) {
                continueBtnCategory = GameManager1.Instance.CategoryInfos[0].name;
                continueBtnLevelIndex = 0;
            }
        }
        else {
            continueBtnCategory = GameManager1.Instance.ActiveCategory;
            continueBtnLevelIndex = GameManager1.Instance.ActiveLevelIndex;
        }

        CurrentProgress.Instance.SetProgress((float)value / 100);

        // The daily reward check starts only once the fade-in has finished.
        CameraFade.StartAlphaFade(UIAnimationParameters.fadeColor, true, 1.2f, 0, () => {
            StartCoroutine(DailyRewardPopup());
       });
    }

    void OnDisable() {

    }

    IEnumerator IconsAppearing() {
        // Activates buttons 0.1s apart, so five buttons take about half a second.
        for (int i = 0; i < Buttons.Count ; i++){
            Buttons[i].SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Any stored AdFree key, whatever its value, moves the home and game buttons, removes the
    /// scroll views' bottom inset and disables the remove-ads button.
    /// </summary>
    public void AdFreeChange()
    {
        if(PlayerPrefs.HasKey("AdFree"))
        {
            HomeScreenButton.GetComponent<RectTransform>().SetLocalY(360);
            GameScreenButtons.GetComponent<RectTransform>().SetLocalY(-1050f);
            CategoryScreenScroll.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            LevelScreenScroll.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
           RemoveAdsButton.GetComponent<Button>().interactable = false;
        }
    }

    IEnumerator DailyRewardPopup()
    {
        yield return new WaitForSeconds(1);
        // Seeds the key so the parse below always has a value; Convert.ToDateTime parses with the
        // current culture.
        if (!PlayerPrefs.HasKey("playdate"))
        {
            PlayerPrefs.SetString("playdate", "01/01/1970 00:00:00 AM");
        }
        string stringDate = PlayerPrefs.GetString("playdate");
        DateTime oldDate = Convert.ToDateTime(stringDate);
        DateTime newDate = DateTime.Now;
        TimeSpan difference = newDate.Subtract(oldDate);

        // Days counts whole days only, so 23 hours since the last play gives 0 and no popup, while
        // 25 hours gives 1.
        if (difference.Days >= 1)
        {
            UIScreenController.Instance.Show("dailyrewardpopup", false, false, true, Tween.TweenStyle.Linear, null, null);
            DailyRewardScreen.SetActive(true);
            Blurbg.SetActive(true);
        }
        else
        {
            DailyRewardScreen.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the progress items at once and the buttons 0.1s apart, then plays the logo exit,
    /// deactivates item 7 (so at least eight items are needed), waits 0.5s and fades out before
    /// showing categories.
    /// </summary>
    IEnumerator IconsDisappearing() {
        for (int i = 0; i < ProgressBarItems.Count; i++) {
            ProgressBarItems[i].GetComponent<UIController>().Hide();
        }
        for (int i = 0; i < Buttons.Count ; i++){
            Buttons[i].GetComponent<UIController>().Hide();
            yield return new WaitForSeconds(0.1f);
        }
        // Find only locates an active object with exactly this name.
        GameObject.Find("WordGameTitle").GetComponent<Animator>().Play("LogoDisappear");
        ProgressBarItems[7].SetActive(false);
        yield return new WaitForSeconds(0.5f);

        CameraFade.StartAlphaFade(UIAnimationParameters.fadeColor, false, 0.7f, 0, () => {
            UIScreenController.Instance.Show("categories");
        });
    }


    public void OnCategoryButtonClicked() {
        StartCoroutine(IconsDisappearing());
        // The time written here is what DailyRewardPopup compares against on the next visit.
        PlayerPrefs.SetString("playdate", DateTime.Now.ToString());
        inmainscreen = false;

        SoundManager.instance.PlayTap();
    }

    public void OnContinueButtonClicked() {
        SoundManager.instance.PlayTap();
        CameraFade.StartAlphaFade(Color.white, true, 0.5f);

        inmainscreen = false;
        for (int i = 0; i < Buttons.Count; i++) {
            Buttons[i].SetActive(false);
        }
        Debug.Log("GameManager1.Instance.ActiveCategoryNew" + GameManager1.Instance.ActiveCategoryNew + " GameManager1.Instance.ActiveLevelNew" + GameManager1.Instance.ActiveLevelNew);
        // The level comes from GameManager1's ActiveCategoryNew index and ActiveLevelNew, not from
        // continueBtnCategory.
        GameManager1.Instance.StartLevel(GameManager1.Instance.categoryInfos[GameManager1.Instance.ActiveCategoryNew].name , GameManager1.Instance.ActiveLevelNew);
        PlayerPrefs.SetString("playdate", DateTime.Now.ToString());
        UIScreenController.Instance.Show("game");
    }

    public void OnSettingsButtonClicked() {
    }

    public void OnInAppClicked() {
        InAppPurchase.Instance.showInAppScreen();
        inmainscreen = false;
        frommainscreen = true;
    }

    private void Awake() {
        instance = this;
        AdFreeChange();
    }
    private void Update() {
        // GetInt returns 0 when the key is missing, so this branch also covers players who have
        // never stored AdFree.
        if (PlayerPrefs.GetInt("AdFree") == 0)
        {
            // Ad-supported layout restores the y captured in Start; an aspect below 0.45 leaves
            // the position as it is.
            if (Camera.main.aspect >= 0.75f)
            {
                bottombuttons.transform.localPosition = new Vector3(bottombuttons.transform.localPosition.x, offset, bottombuttons.transform.localPosition.z);
            }
            else if (Camera.main.aspect >= 0.55f && Camera.main.aspect < 0.75f)
            {
                bottombuttons.transform.localPosition = new Vector3(bottombuttons.transform.localPosition.x, offset, bottombuttons.transform.localPosition.z);
            }
            else if (Camera.main.aspect >= 0.45f && Camera.main.aspect < 0.55f)
            {
                bottombuttons.transform.localPosition = new Vector3(bottombuttons.transform.localPosition.x, offset, bottombuttons.transform.localPosition.z);
            }
        }
        else
        {
            // Ad-free layout uses fixed y per aspect band; e.g. 1080x1920 gives aspect 0.5625,
            // which lands in the middle band at -120.
            if (Camera.main.aspect >= 0.75f)
            {
                bottombuttons.transform.localPosition = new Vector3(bottombuttons.transform.localPosition.x, 80, bottombuttons.transform.localPosition.z);
            }
            else if (Camera.main.aspect >= 0.55f && Camera.main.aspect < 0.75f)
            {
               bottombuttons.transform.localPosition = new Vector3(bottombuttons.transform.localPosition.x, -120, bottombuttons.transform.localPosition.z);
            }
            else if (Camera.main.aspect >= 0.45f && Camera.main.aspect < 0.55f)
            {
                bottombuttons.transform.localPosition = new Vector3(bottombuttons.transform.localPosition.x, -300, bottombuttons.transform.localPosition.z);
            }
        }
        
        // Escape does nothing unless the main screen is current.
        if (Input.GetKeyDown(KeyCode.Escape) && inmainscreen)
        {
            UIScreenController.Instance.Show("exit", false, false, true, Tween.TweenStyle.Linear, null, null);
            ExitGamePopup.SetActive(true);
            Blurbg.SetActive(true);
            // Started by name, so it can also be stopped by name.
            StartCoroutine("BGShrinking");
        }
    }
    public void ExpandBG()
    {
        StartCoroutine("BGExpanding");
    }
    IEnumerator BGShrinking()
    {
        int count = 0;
        // Each step takes 0.006 off every axis, so going from 1 to below 0.9 takes about 17 steps.
        // It yields a frame only when count is a multiple of AnimationSpeed, so a speed of 3 runs
        // three steps per frame.
        while (MainScreen.localScale.x > 0.9f)
        {
            MainScreen.localScale = new Vector3(MainScreen.localScale.x - 0.006f, MainScreen.localScale.y - 0.006f, MainScreen.localScale.z - 0.006f);
            if (count % UIScreenController.Instance.AnimationSpeed == 0)
            {
                yield return null;
            }
            count++;
        }
    }
    IEnumerator BGExpanding()
    {
        int count = 0;
        // Loops while x is at most 1, so the scale finishes slightly above 1.
        while (MainScreen.localScale.x <= 1)
        {
            MainScreen.localScale = new Vector3(MainScreen.localScale.x + 0.006f, MainScreen.localScale.y + 0.006f, MainScreen.localScale.z + 0.006f);
            if (count % UIScreenController.Instance.AnimationSpeed == 0)
            {
                yield return null;
            }
            count++;
        }
    }
    private void Start()
    {
        // Runs before the first Update, so the ad-supported branch there restores this original y.
        offset = bottombuttons.transform.localPosition.y;
        DailyRewardScreen.SetActive(false);
        
       // Uses the screen pixel ratio rather than the camera aspect; e.g. 1536x2048 gives 0.75,
       // which takes the wider layout.
       float fixedaspectratio = (float)Screen.width / Screen.height;
        if (fixedaspectratio >= 0.7f)
        {
            HorizontalScroll.transform.SetLocalY(450f);
            HorizontalScroll.transform.localScale = new Vector3(0.92f, 0.92f, 0.92f);
            this.DailyPuzzleButton.transform.SetLocalY(-367f);
            HomeScreenButton.transform.SetLocalY(360);
        }
    }

    /// <summary>
    /// Static, so every instance shares the one value written in Start.
    /// </summary>
    public static float offset;
}
