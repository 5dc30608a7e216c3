using UnityEngine;

/// <summary>
/// Shows and hides one item of the interface.
/// </summary>
public class UIController : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
