/*
 * Looks up translated strings in a JSON resource that maps each language name to a table of keys
 * and texts. The single table is loaded on the first lookup if Init has not run. ChangeLanguage
 * switches currentLanguage and raises OnLanguageChanged, so listeners such as LocalizedText can
 * refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using MiniJSON;

public class Localization
{
    public static event LanguageChangeDelegate OnLanguageChanged;

    public static string localizationInfoFilePath = "GameplayTranslator";
    public static string currentLanguage = "english"; 
    
    public Dictionary<string, object> languages;

    private static Localization activeLocalization; 

    protected static Localization ActiveLocalization
    {
        get
        {
            if (activeLocalization == null)
            {
                activeLocalization = new Localization();
            }

            return activeLocalization;
        }
    } 

    public static void ChangeLanguage(string newLanguage)
    {
        currentLanguage = newLanguage;
        TriggerLanguageChangeEvent();
    }

    public static void TriggerLanguageChangeEvent()
    {
        if (OnLanguageChanged != null)
        {
            OnLanguageChanged();
        }
    }

    public static void Init()
    {
        // Resources.Load takes a path relative to a Resources folder, without the file extension.
        TextAsset jsonFile = Resources.Load(localizationInfoFilePath) as TextAsset;
        ActiveLocalization.languages = Json.Deserialize(jsonFile.text) as Dictionary<string, object>;
    }

    public static string LocalizedString(string localizationKey)
    {
        if (ActiveLocalization.languages == null)
        {
            Init();
        }

        // An unknown language or key returns null instead of the key, so callers can keep their
        // current text.
        if (!ActiveLocalization.languages.ContainsKey(currentLanguage))
        {
            return null; 
        }

        Dictionary<string, object> keyValuePairs = ActiveLocalization.languages[currentLanguage] as Dictionary<string, object>; 

        if (keyValuePairs == null || !keyValuePairs.ContainsKey(localizationKey))
        {
            return null;
        }


        // Values are converted with ToString, so a numeric entry in the JSON comes back as text,
        // for example 5 becomes "5".
        return keyValuePairs[localizationKey].ToString();
    } 
    

    public delegate void LanguageChangeDelegate(); 
}
