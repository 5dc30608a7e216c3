/*
 * Switches the daily puzzle panel each frame between two states by comparing the local clock with
 * the game manager's next puzzle time. When the puzzle is due, the button starts it and opens the
 * game screen; otherwise the button is disabled and the panel shows a completed message, an OK
 * button and a countdown. Start wires the click and runs Update once, so the first frame already
 * shows the right state. OkClicked closes the panel and returns to the main screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class DailyPuzzleButton : MonoBehaviour
{
    [SerializeField]
    private Text timeText;
    [SerializeField]
    private Text DailyPuzzleText;
    [SerializeField]
    private GameObject blurbg;
    [SerializeField]
    private GameObject thisScreen;
    [SerializeField]
    private Text infoText1;
    [SerializeField]
    private Text infoText2;
    [SerializeField]
    private GameObject OkButton;
    [SerializeField]
    private GameObject ButtonContinue;
    private Button button;

    void Start()
    {

        OkButton.SetActive(false);
        infoText2.gameObject.SetActive(false);
        button = gameObject.GetComponent<Button>();

        // The listener hides this panel and the blurred background around starting the daily
        // puzzle and showing the game screen.
        button.onClick.AddListener(() =>
        {
            thisScreen.SetActive(false);
            GameManager1.Instance.StartDailyPuzzle();
            UIScreenController.Instance.Show("game", false, true, false, Tween.TweenStyle.EaseOut, null, null);
            blurbg.SetActive(false);
        });
        Update();
    }

    void Update()
    {
        if (System.DateTime.Now >= GameManager1.Instance.NextDailyPuzzleAt)
        {
            // OkButton, infoText2 and the title go back as Start leaves them; infoText1 keeps its
            // text and place from the waiting branch.
            OkButton.SetActive(false);
            infoText2.gameObject.SetActive(false);
            DailyPuzzleText.enabled = true;
            timeText.gameObject.SetActive(false);
            button.interactable = true;
            ButtonContinue.SetActive(true);
        }
        else
        {
            OkButton.SetActive(true);
            infoText2.gameObject.SetActive(true);
            infoText1.rectTransform.SetLocalY(-550f);
            infoText1.text = "You have Completed\nToday's Puzzle.";
            DailyPuzzleText.enabled = false;
            timeText.gameObject.SetActive(true);
            ButtonContinue.SetActive(false);
            infoText2.rectTransform.SetLocalY(-1150f);
            button.interactable = false;
            var timeSpan = GameManager1.Instance.NextDailyPuzzleAt - System.DateTime.Now;
            // Hours is only the hours part of the span, so any whole days are dropped; each part
            // gets a leading zero below 10, e.g. 1 h 5 min 9 s shows 01:05:09.
            string hoursInDigits = string.Format("{0}{1}", (timeSpan.Hours < 10) ? "0" : string.Empty, timeSpan.Hours);
            string minuteInDigits = string.Format("{0}{1}", (timeSpan.Minutes < 10) ? "0" : string.Empty, timeSpan.Minutes);
            string secondsInDigits = string.Format("{0}{1}", (timeSpan.Seconds < 10) ? "0" : string.Empty, timeSpan.Seconds);
            timeText.text = string.Format("{0}:{1}:{2}", hoursInDigits, minuteInDigits, secondsInDigits);
        }
    }

    public void OkClicked()
    {
        UIScreenMain.instance.inmainscreen = true;
        UIScreenMain.instance.ExpandBG();
        blurbg.SetActive(false);
        thisScreen.SetActive(false);
    }
}
