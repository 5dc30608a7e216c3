using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "hintpopup" screen: shows the number of hints passed to Show until its button closes it.
/// </summary>
public class HintPopup : UIScreen
{
    [SerializeField] private Text hintText;

    public override void OnShowing(object data)
    {
        hintText.text = "+" + data;
    }

    public void OnClose()
    {
        SoundManager.instance.PlayTap();
        GetComponent<UIController>().Hide();
    }
}
