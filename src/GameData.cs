using System;
using UnityEngine;

/// <summary>
/// The game's settings and stored data. The sound flag and the best scores are kept in PlayerPrefs.
/// </summary>
public class GameData
{
    public static bool IsDebug = false;
    private static GameData instance;

    public int earn_gem = 0;
    public int InAdShow = 1;
    public string LeaderBoardType = "";
    public string packId = "com.welrotec.candy";
    /// <summary>
    /// The recommended game: its store id, and the name of its icon on the image server.
    /// </summary>
    public string tujian_icon = "com.welrotec.fish";
    public int scoreMode_Index = 0;
    public int ScreenMode = Constant.PORTRAIR;

    public static GameData getInstance()
    {
        return instance ?? (instance = new GameData());
    }

    public bool sound
    {
        get { return PlayerPrefs.GetInt("sound", 1) == 1; }
        set { PlayerPrefs.SetInt("sound", value ? 1 : 0); }
    }

    public int getHighScore(int mode)
    {
        return PlayerPrefs.GetInt("highscore" + mode);
    }

    /// <summary>
    /// Stores score as the best of that mode; with onlyBetter, only when it beats the stored best.
    /// </summary>
    public void saveHighSore(int mode, int score, bool onlyBetter)
    {
        if (onlyBetter && score <= getHighScore(mode)) return;
        PlayerPrefs.SetInt("highscore" + mode, score);
        PlayerPrefs.Save();
    }

    public void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowMoreGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Welrotec");
    }

    public void OpenWebUrl(string id)
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + id);
    }

    public void ShowInterstitial()
    {
        Interstitial.Show();
    }
}

public static class publicMethods
{
    /// <summary>
    /// True once a day: whether today's gem has not been earned yet, which it then records.
    /// </summary>
    public static bool CheckEarnTime()
    {
        int today = (int)(DateTime.Now.Date - DateTime.MinValue).TotalDays;
        if (PlayerPrefs.GetInt("earnDay") == today) return false;
        PlayerPrefs.SetInt("earnDay", today);
        return true;
    }
}
