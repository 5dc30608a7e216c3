using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A ring filled to a part from 0 to 1, with that part as a percent.
/// </summary>
public class ProgressRing : MonoBehaviour
{
    [SerializeField] private Image ring;
    [SerializeField] private Text percentText;

    public void SetProgress(float progress)
    {
        ring.fillAmount = progress;
        percentText.text = Mathf.RoundToInt(progress * 100) + "%";
    }
}
