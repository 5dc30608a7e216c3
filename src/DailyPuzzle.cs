/*
 * Raises this object to posYSpecial once at Start on screens with aspect 0.75 or wider, and on
 * click leaves the main screen, plays a tap and shows the daily puzzle popup.
 */
using UnityEngine;

public class DailyPuzzle : MonoBehaviour
{
    public float posYNormal;
    public float posYSpecial;
    public float posYSpecial2;
    // Use this for initialization
    void Start()
    {
        gameObject.SetActive(true);
        if (Camera.main.aspect >= .75f)
        {
            Vector3 v3 = gameObject.transform.localPosition;
            v3.y = posYSpecial;
            gameObject.transform.localPosition = v3;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void onClick()
    {
        UIScreenMain.instance.inmainscreen = false;
        SoundManager.instance.PlayTap();
        UIScreenController.Instance.Show("dailypuzzlepopup", false, false, true, Tween.TweenStyle.EaseOut, null, null);
    }

}
