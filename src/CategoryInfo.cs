/*
 * Serializable data for a word-game category: its name, description, icon, group and per-level
 * word lists.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CategoryInfo
{
    public string name;
    public string description;
    public Sprite icon;
    public List<LevelInfo> levelInfos;
    public string group;
    public static bool CategoryCompletedShown = false;
}
[System.Serializable]
public class LevelInfo
{
    public string[] words;
}
