/// <summary>
/// The game screen. ingamescreen is true while it is shown.
/// </summary>
public class UIScreenGame : UIScreen
{
    public static bool ingamescreen;

    public override void OnShowing(object data)
    {
        ingamescreen = true;
    }

    void OnDisable()
    {
        ingamescreen = false;
    }

    public void OnInAppClicked()
    {
        InAppPurchase.Instance.showInAppScreen();
        ingamescreen = false;
        GameManager1.Instance.fromGameScreen = true;
    }
}
