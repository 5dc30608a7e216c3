using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the screens by id. A screen shown as an overlay opens over the current one; any other
/// screen replaces the current one, which is hidden.
/// </summary>
public class UIScreenController : SingletonComponent<UIScreenController>
{
    public List<UIScreen> uiScreens;
    [SerializeField] private int animationSpeed = 1;
    private UIScreen currentScreen;

    /// <summary>
    /// Background animations take this many steps per frame, at least 1.
    /// </summary>
    public int AnimationSpeed
    {
        get { return System.Math.Max(1, animationSpeed); }
    }

    void Start()
    {
        Show("main");
    }

    public void Show(string id, bool back = false, bool immediate = false, bool overlay = false, Tween.TweenStyle style = Tween.TweenStyle.EaseOut, System.Action onTweenFinished = null, object data = null)
    {
        UIScreen screen = uiScreens.Find(s => s.id == id);
        if (!overlay)
        {
            if (currentScreen != null && currentScreen != screen)
            {
                currentScreen.gameObject.SetActive(false);
            }
            currentScreen = screen;
        }
        screen.gameObject.SetActive(true);
        screen.OnShowing(data);
        if (onTweenFinished != null)
        {
            onTweenFinished();
        }
    }
}
