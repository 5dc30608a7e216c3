/*
 * Shows a seven-day streak popup that grants hints. OnShowing reads the stored day index from
 * PlayerPrefs and colours the day tiles. OnEnable shrinks the main screen behind the popup and
 * animates the current tile. onClaim grants a reward only after a full day has passed since the
 * stored date, then advances the index and saves both values before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class DailyReward : UIScreen
{

    [SerializeField] private RectTransform MainScreen;

    [SerializeField] private GameObject DailyRewardScreen;
    [SerializeField] private GameObject ShaderScreen;
    [SerializeField] private Button ClaimButton;
    [HideInInspector]
    private GameObject todaysReward;

    /// <summary>
    /// Hints granted per streak day, indexed by daycount 0 to 6; claiming on day index 3 gives 10
    /// hints.
    /// </summary>
    int[] reward = { 2, 5, 8, 10, 14, 18, 20 };

    int daycount;

    public List<GameObject> Day;
    public List<GameObject> TickofTheDay;
    public override void OnShowing(object data)
    {
        UIScreenMain.instance.inmainscreen = false;
        // GetInt returns 0 when the key is absent, so a first run starts on day one.
        daycount = PlayerPrefs.GetInt("daycount");
        Day[daycount].GetComponent<Image>().color = new Color32(255, 148, 32, 255);
        for (int i = 0; i < daycount; i++)
        {
            Day[i].GetComponent<Image>().color = new Color32(0, 170, 0, 255);
            TickofTheDay[i].SetActive(true);
        }
        // Later days are cleared, as a streak that wrapped to day one left them marked.
        for (int i = daycount; i < Day.Count; i++)
        {
            TickofTheDay[i].SetActive(false);
            if (i > daycount) Day[i].GetComponent<Image>().color = Color.white;
        }
    }

    void OnEnable()
    {
        StartCoroutine("BGShrinking");
        Day[daycount].GetComponent<Animator>().Play("CurrentDayZoom");
    }

    IEnumerator BGShrinking()
    {
        var tick = 0;
        // Each step takes 0.006 off every axis and yields only every AnimationSpeed steps; from
        // 1.0 it takes 17 steps to reach 0.898 and stop.
        while (MainScreen.localScale.x > 0.9f)
        {
            MainScreen.localScale = new Vector3(MainScreen.localScale.x - 0.006f, MainScreen.localScale.y - 0.006f, MainScreen.localScale.z - 0.006f);
            if (tick % UIScreenController.Instance.AnimationSpeed == 0)
            {
                yield return null;
            }
            tick++;
        }
    }
    IEnumerator BGExpanding()
    {
        var tick = 0;
        // The <= test stops only once x is past 1, so the scale ends slightly above 1.
        while (MainScreen.localScale.x <= 1f)
        {

            MainScreen.localScale = new Vector3(MainScreen.localScale.x + 0.006f, MainScreen.localScale.y + 0.006f, MainScreen.localScale.z + 0.006f);
            if (tick % UIScreenController.Instance.AnimationSpeed == 0)
            {
                yield return null;
            }
            tick++;
        }
    }

    public void onClaim()
    {
        SoundManager.instance.PlayTap();
        string playDate = PlayerPrefs.GetString("playdate");
        System.DateTime lastClaim = System.Convert.ToDateTime(playDate);
        // Days counts whole days only, so a claim 23 hours after the last one gives 0 and grants
        // nothing.
        int daysSinceClaim = System.DateTime.Now.Subtract(lastClaim).Days;
        if (daysSinceClaim >= 1)
        {
            var hintcount = reward[daycount];

            try
            {
                GameManager1.Instance.AddHint(hintcount);
            }

            catch (System.Exception)
            {
                PlayerPrefs.SetInt("daycount", daycount);
                PlayerPrefs.SetString("playdate", playDate);
            }
            UIScreenController.Instance.Show("hintpopup", false,false, true, Tween.TweenStyle.EaseOut, null, hintcount);
            daycount++;
            // After day index 6 (20 hints) the streak wraps to the first day.
            if (daycount >= 7)
            {
                daycount = 0;
            }

            PlayerPrefs.SetInt("daycount", daycount);
            // Stamping the current time here starts the next one-day wait from this claim.
            PlayerPrefs.SetString("playdate", System.DateTime.Now.ToString());
        }


        // This popup is hidden next, which would stop its own coroutine, so the main screen expands.
        UIScreenMain.instance.ExpandBG();
        // The popup closes whether or not a reward was given.
        GetComponent<UIController>().Hide();
        ShaderScreen.SetActive(false);
        UIScreenMain.instance.inmainscreen = false;
    }



}
