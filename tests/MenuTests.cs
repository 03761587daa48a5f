/*
 * Checks the start menu: what it draws, which buttons GameData's ad, leaderboard-type and debug
 * settings hide, the sound toggle kept in PlayerPrefs, the sounds and service requests each button
 * logs in Engine.History, and the pages that Play and High open.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartShowsTheMenuWithItsLabelsButtonsAndBanner()
    {
        Play.Start();
        string screen = Program.Show();
        foreach (string label in new[] { "PlayTxt 240,430\n      Font 240,430 \"play game\"", "\"more game\"", "\"highscore\"" })
            Assert.Contains(label, screen);
        foreach (string button in new[] { "PlayButton", "MoreButton", "HighButton", "SoundBtn", "RankBtn", "FeedBackBtn" })
            Assert.True(Play.Shown("MenuPage/" + button), button);
        Assert.False(Play.Shown("SoundX"));
        // The menu asks for a banner ad at (70, 50) on start.
        Assert.True(Play.Asked("ad: banner at 70,50"));
    }

    [Fact]
    public void FeedbackIsHiddenWithoutAdsUnlessDebugAndFishHidesMoreGames()
    {
        GameData data = GameData.getInstance();
        try
        {
            // These settings sit on the shared GameData instance and the static IsDebug, so
            // finally restores them for later tests.
            data.InAdShow = 0;
            data.LeaderBoardType = "Fish";
            Play.Start();
            Assert.False(Play.Shown("FeedBackBtn"));
            Assert.False(Play.Shown("MoreButton"));
            // With More games hidden, the Play button sits at y 480.
            Assert.Equal(480, Play.Find<MenuPage>().PlayButton.y, 3);
            GameData.IsDebug = true;
            Play.Start();
            Assert.True(Play.Shown("FeedBackBtn"));
        }
        finally
        {
            data.InAdShow = 1;
            data.LeaderBoardType = "";
            GameData.IsDebug = false;
        }
    }

    [Fact]
    public void SoundButtonStoresTheFlagShowsTheCrossAndSilencesLaterSounds()
    {
        Play.Start();
        Play.Click("MenuPage/SoundBtn");
        // A muted game stores 0 under "sound".
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
        Assert.True(Play.Shown("MenuPage/SoundX"));
        Engine.History.Clear();
        Play.Click("RankBtn");
        Assert.DoesNotContain("sound: ButtonClip", Engine.History);
        Play.Click("MenuPage/SoundBtn");
        Assert.False(Play.Shown("SoundX"));
        Play.Click("RankBtn");
        // The click's last entry is the leaderboard request, so its sound is second to last.
        Assert.Equal("sound: ButtonClip", Engine.History[^2]);
    }

    [Fact]
    public void RankMoreAndFeedbackButtonsAskTheirServices()
    {
        Play.Start();
        Play.Click("RankBtn");
        Play.Click("MoreButton");
        Play.Click("MenuPage/FeedBackBtn");
        // Each button logs its click sound before its own request, in click order.
        Assert.Equal(new[] { "sound: ButtonClip", "leaderboard: show", "sound: ButtonClip", "open url: https://play.google.com/store/apps/developer?id=Welrotec",
            "sound: ButtonClip", "open url: mailto:feedback@welrotec.com?subject=com.welrotec.candy" }, Engine.History.GetRange(Engine.History.Count - 6, 6));
    }

    [Fact]
    public void PlayAndHighButtonsOpenTheirPages()
    {
        Play.Start();
        Play.Click("PlayButton");
        Assert.NotNull(Play.Find<MainPage>());
        // Play replaces the menu with the game page rather than covering it.
        Assert.Null(Play.Find<MenuPage>());
        Play.Start();
        Play.Click("HighButton");
        Assert.NotNull(Play.Find<HighPage>());
        Assert.True(Play.Asked("sound: ButtonClip"));
    }
}
