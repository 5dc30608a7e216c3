/*
 * Keeps a UI Text in the active language: while enabled it listens for language changes and
 * applies the translation of localizationKey, and leaves the text unchanged when no translation
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizedText : MonoBehaviour
{
    public string localizationKey;
    private Text text;

    public virtual void SetValue(string val)
    {
        if (text == null)
        {
            text = GetComponent<Text>();
        }

        string translatedString = Localization.LocalizedString(val);

        if (translatedString != null)
        {
            text.text = translatedString;
        }
    }

    protected virtual void OnLanguageChanged()
    {
        SetValue(localizationKey);
    }

    void OnEnable()
    {
        Localization.OnLanguageChanged += OnLanguageChanged;

        // Applies the current language at once, because a change made while this object was
        // disabled raised no event here.
        OnLanguageChanged();
    }

    void OnDisable()
    {
        Localization.OnLanguageChanged -= OnLanguageChanged;
    }
}
