using UnityEngine;

/// <summary>
/// A screen or popup that UIScreenController shows by its id.
/// </summary>
public class UIScreen : MonoBehaviour
{
    public string id;

    /// <summary>
    /// Called each time the screen is shown, with the data passed to UIScreenController.Show.
    /// </summary>
    public virtual void OnShowing(object data)
    {
    }
}
