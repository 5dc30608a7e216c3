/*
 * Shows a category's completion as a percentage count and as a ring made of two halves, each
 * rotated from 180 degrees (empty) to 0 (full). SetProgress turns a 0-1 fraction into target
 * angles and starts two coroutines at once: Fill counts the text toward the target and RingFill
 * turns the halves, each starting from the last value it saved. Both save what they reach to
 * PlayerPrefs, which OnEnable and OnDisable read back, and isCalculating stays true until the ring
 * has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CurrentProgress : MonoBehaviour
{

    /// <summary>
    /// Set to this component on each enable and disable; the last one to run wins.
    /// </summary>
    public static CurrentProgress Instance;
    public int _z1c;
    public int _z2c;
    public int _percentc;
    /// <summary>
    /// Target angles for the current call; on the daily puzzle SetProgress keeps the previous
    /// targets.
    /// </summary>
    float z1c;
    float z2c;
    [SerializeField] private RectTransform firstHalf;
    [SerializeField] private RectTransform secondHalf;
    [SerializeField] private Text percentText;
    [SerializeField] private Text categoryText;
    public bool isCalculating = true;



    void OnEnable()
    {
        if (PlayerPrefs.HasKey("_z1c"))
        {
            _z1c = PlayerPrefs.GetInt("_z1c");
            _z2c = PlayerPrefs.GetInt("_z2c");
        }
        else
        {
            _z1c = 180;
            _z2c = 180;
        }
        // Unless this flag is 1, the percentage already held in the field is used rather than the
        // saved one.
        if (LevelSaving.enter == 1)
        {
            if (PlayerPrefs.HasKey("_percentc"))
            {
                _percentc = PlayerPrefs.GetInt("_percentc");
            }
            else
            {
                _percentc = 0;
            }
            Debug.Log("onenable*****" + PlayerPrefs.GetInt("_percentc"));
        }
        SetProgress(_percentc / 100f);
        Instance = this;
    }

    private void OnDisable()
    {
        if (PlayerPrefs.HasKey("_z1c"))
        {
            _z1c = PlayerPrefs.GetInt("_z1c");
            _z2c = PlayerPrefs.GetInt("_z2c");
        }
        else
        {
            _z1c = 180;
            _z2c = 180;
        }
        if (PlayerPrefs.HasKey("_percentc"))
        {
            _percentc = PlayerPrefs.GetInt("_percentc");
        }
        else
        {
            _percentc = 0;
        }
        SetProgress(_percentc / 100f);
        Instance = this;
    }


    public void SetProgress(float percent)
    {
        isCalculating = true;
        // Trim removes any '1' characters at the start and end of the category name.
        categoryText.text = GameManager1.Instance.categoryInfos[GameManager1.Instance.ActiveCategoryNew].name.Trim('1');

        if (GameManager1.Instance.ActiveCategory != GameManager1.dailyPuzzleId)
        {
            percentText.text = "0%";
            // The first half covers 0-50% and the second 50-100%; e.g. percent 0.75 gives z1c 0
            // and z2c Lerp(180, 0, 0.5) = 90.
            z1c = Mathf.Lerp(180f, 0f, Mathf.Clamp01(percent * 2f));
            z2c = Mathf.Lerp(180f, 0f, Mathf.Clamp01((percent - 0.5f) * 2f));
        }

        // Coroutines can't start on an inactive object, as in OnDisable; OnEnable starts them again.
        if (!gameObject.activeInHierarchy) return;
        StartCoroutine(Fill(percent, z1c, z2c));
        StartCoroutine(RingFill(z1c, z2c));
    }

    IEnumerator Fill(float percent, float z1, float z2)
    {
        int target = Mathf.RoundToInt(percent * 100);
        if (_percentc > target)
        {
            // A lower target than the last shown starts 10 below it, and not under 0, so the count
            // keeps rising, e.g. target 40 shows 30, 32 ... 40.
            _percentc = Mathf.Max(0, target - 10);
        }
        for (int i = _percentc; i <= target; i += 2)
        {
            percentText.text = i + "%";
            yield return new WaitForSeconds(.1f);
        }
        // Steps of 2 can pass over the target, e.g. 0 to 75 shows 0, 2 ... 74, so the exact value
        // is set after the loop.
        percentText.text = target + "%";
        _percentc = target;
        PlayerPrefs.SetInt("_percentc", _percentc);
    }
    IEnumerator RingFill(float z1, float z2)
    {
        // Turns 3 degrees per frame toward the target, down to fill or up to empty; the second half
        // starts only after the first reaches its target.
        for (float i = _z1c, step = z1 < _z1c ? -3f : 3f; (i - z1) * step <= 0; i += step)
        {
            firstHalf.localEulerAngles = new Vector3(firstHalf.localEulerAngles.x, firstHalf.localEulerAngles.y, i);
            yield return new WaitForEndOfFrame();
        }


        for (float i = _z2c, step = z2 < _z2c ? -3f : 3f; (i - z2) * step <= 0; i += step)
        {
            secondHalf.localEulerAngles = new Vector3(secondHalf.localEulerAngles.x, secondHalf.localEulerAngles.y, i);
            yield return new WaitForEndOfFrame();
        }

        // These ends become the start angles of the next RingFill.
        _z1c = (int)z1;
        _z2c = (int)z2;

        Debug.Log("_z1= " + z1 + " _z2= " + z2);
        // A full ring is saved as empty, so the next call fills again from 180.
        if (_z1c <= 0 && _z2c <= 0)
        {
            _z1c = 180;
            _z2c = 180;
        }
        // The loop stops within 3 degrees of its target, so an empty first half is set to 180 here.
        if (z1 == 180)
        {
            firstHalf.localEulerAngles = new Vector3(firstHalf.localEulerAngles.x, firstHalf.localEulerAngles.y, 180);
        }

        Debug.Log("_z1c" + _z1c + "_z2c" + _z2c);
        PlayerPrefs.SetInt("_z1c", _z1c);
        PlayerPrefs.SetInt("_z2c", _z2c);

        yield return new WaitForSeconds(0.01f);
        isCalculating = false;
    }
}
