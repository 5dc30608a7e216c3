/// <summary>
/// Only nests TweenStyle, the easing choice that UIScreenController.Show takes as its style.
/// </summary>
public class Tween
{
    public enum TweenStyle
    {
        Linear,
        EaseIn,
        EaseOut
    }
}
