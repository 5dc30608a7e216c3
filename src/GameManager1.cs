using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Holds the categories and the player's progress: the hints, the completed levels, the level being
/// played, the level that Continue resumes and when the next daily puzzle is due. The progress is
/// kept in PlayerPrefs and on the game server.
/// </summary>
public class GameManager1 : SingletonComponent<GameManager1>
{
    public const string dailyPuzzleId = "Daily Puzzle";

    public List<CategoryInfo> categoryInfos;
    public bool fromGameScreen;

    /// <summary>
    /// Level indexes completed, by category name.
    /// </summary>
    private Dictionary<string, List<int>> completedLevels = new Dictionary<string, List<int>>();

    public List<CategoryInfo> CategoryInfos { get { return categoryInfos; } }
    public int CurrentHints { get; private set; }
    public string ActiveCategory { get; private set; }
    public int ActiveLevelIndex { get; private set; }
    /// <summary>
    /// The index in categoryInfos and the level that Continue resumes; the daily puzzle leaves them.
    /// </summary>
    public int ActiveCategoryNew { get; private set; }
    public int ActiveLevelNew { get; private set; }
    public DateTime NextDailyPuzzleAt { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        CurrentHints = PlayerPrefs.GetInt("hints");
        ActiveCategory = PlayerPrefs.GetString("activecategory");
        ActiveLevelIndex = PlayerPrefs.GetInt("activelevel");
        ActiveCategoryNew = PlayerPrefs.GetInt("continuecategory");
        ActiveLevelNew = PlayerPrefs.GetInt("continuelevel");
        NextDailyPuzzleAt = new DateTime(long.Parse(PlayerPrefs.GetString("nextdailypuzzle", "0")));
        if (PlayerPrefs.HasKey("completed"))
        {
            completedLevels = JsonMapper.ToObject<Dictionary<string, List<int>>>(PlayerPrefs.GetString("completed"));
        }
    }

    public CategoryInfo GetCategoryInfo(string categoryName)
    {
        return categoryInfos.Find(category => category.name == categoryName);
    }

    public bool IsLevelCompleted(CategoryInfo category, int levelIndex)
    {
        return completedLevels.ContainsKey(category.name) && completedLevels[category.name].Contains(levelIndex);
    }

    public int GetCompletedLevelCount(CategoryInfo category)
    {
        return completedLevels.ContainsKey(category.name) ? completedLevels[category.name].Count : 0;
    }

    public void AddHint(int amount)
    {
        CurrentHints += amount;
        Save();
    }

    public void StartLevel(string categoryName, int levelIndex)
    {
        ActiveCategory = categoryName;
        ActiveLevelIndex = levelIndex;
        if (categoryName != dailyPuzzleId)
        {
            ActiveCategoryNew = categoryInfos.IndexOf(GetCategoryInfo(categoryName));
            ActiveLevelNew = levelIndex;
        }
        Save();
    }

    /// <summary>
    /// Starts today's level of the daily puzzle category; the next one is due at the start of the
    /// next day.
    /// </summary>
    public void StartDailyPuzzle()
    {
        int levelCount = GetCategoryInfo(dailyPuzzleId).levelInfos.Count;
        NextDailyPuzzleAt = DateTime.Today.AddDays(1);
        StartLevel(dailyPuzzleId, (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay % levelCount));
    }

    /// <summary>
    /// Applies the server's record of the player; an empty record changes nothing.
    /// </summary>
    public void LoadUserData(string playerData)
    {
        JsonData record = JsonMapper.ToObject(playerData);
        if (record.ContainsKey("hints"))
        {
            CurrentHints = int.Parse((string)record["hints"]);
        }
        if (record.ContainsKey("completed"))
        {
            completedLevels = JsonMapper.ToObject<Dictionary<string, List<int>>>((string)record["completed"]);
        }
        if (record.ContainsKey("continuecategory"))
        {
            ActiveCategoryNew = int.Parse((string)record["continuecategory"]);
            ActiveLevelNew = int.Parse((string)record["continuelevel"]);
        }
        Save();
    }

    /// <summary>
    /// Sends the player's record to the server, under the Facebook id, or with "N/A" under
    /// LevelSaving.userID.
    /// </summary>
    public void UploadUserData(string fbId)
    {
        WWWForm form = new WWWForm();
        form.AddField("uid", fbId == "N/A" ? LevelSaving.userID : fbId);
        form.AddField("hints", CurrentHints);
        form.AddField("completed", JsonMapper.ToJson(completedLevels));
        form.AddField("continuecategory", ActiveCategoryNew);
        form.AddField("continuelevel", ActiveLevelNew);
        StartCoroutine(Upload(form));
    }

    IEnumerator Upload(WWWForm form)
    {
        WWW w = new WWW(ServerURL.address + "upload", form);
        yield return w;
        Debug.Log(w.error ?? w.text);
    }

    private void Save()
    {
        PlayerPrefs.SetInt("hints", CurrentHints);
        PlayerPrefs.SetString("activecategory", ActiveCategory);
        PlayerPrefs.SetInt("activelevel", ActiveLevelIndex);
        PlayerPrefs.SetInt("continuecategory", ActiveCategoryNew);
        PlayerPrefs.SetInt("continuelevel", ActiveLevelNew);
        PlayerPrefs.SetString("nextdailypuzzle", NextDailyPuzzleAt.Ticks.ToString());
        PlayerPrefs.SetString("completed", JsonMapper.ToJson(completedLevels));
    }
}
