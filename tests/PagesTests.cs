/*
 * Checks the high-score page against rounds played through the board and against scores saved
 * straight into GameData, and checks the lock page that a locked start shows instead of the menu.
 * The round helper leaves through the pause window's Menu button, and the high page opened after
 * it must show that round's score.
 */
using UnityEngine;
using Xunit;

public class PagesTests
{
    // Clears the first same-kind neighbour pair, then leaves for the menu; the round's score.
    private static int PlayARound()
    {
        Play.Click("PlayButton");
        MainPage main = Play.Find<MainPage>();
        for (int row = 0; row < 6; row++)
            for (int col = 0; col < 6; col++)
            {
                // For columns 0 to 4 a cell is compared with its right neighbour; in column 5 it
                // is compared with the cell below, so (2, 5) checks (3, 5), and vertical pairs in
                // other columns are not found.
                int right = col < 5 ? col + 1 : col, below = col < 5 ? row : row + 1;
                // (5, 5) has no cell below and is skipped.
                if (below > 5 || ((Candy)main.mMap[row, col]).mID != ((Candy)main.mMap[below, right]).mID) continue;
                // 6 + 37 + 74 * col is the board's left edge plus half a cell, the centre of the
                // cell's column.
                Engine.Tap(6 + 37 + 74 * col, 220 + 37 + 74 * row);
                Engine.Tap(6 + 37 + 74 * col, 220 + 37 + 74 * row);
                Play.Wait(1);
                int score = main.score;
                // Each wait lets the fall, the pause window's opening and the page change finish
                // before the next click.
                Play.Click("MenuButton");
                Play.Wait(1);
                Play.Click("PauseWin/Menu");
                Play.Wait(1);
                return score;
            }
        // With no such pair on the board the test fails here.
        throw new Xunit.Sdk.XunitException("no pair on the board");
    }

    [Fact]
    public void HighButtonShowsTheBestFromEarlierRoundsAndBackReturnsToTheMenu()
    {
        Play.Start();
        Play.Click("HighButton");
        Assert.Contains("\"highscore\"", Program.Show());
        // Before any round the page shows 0.
        Assert.Equal(0, Play.Find<HighPage>().ScoreNum.number);
        Play.Click("BackButton");
        Assert.Null(Play.Find<HighPage>());
        Assert.True(Play.Shown("MenuPage/PlayButton"));
        int score = PlayARound();
        Assert.True(score > 0);
        Play.Click("HighButton");
        // The round's score reached the high page through the pause menu's exit.
        Assert.Equal(score, Play.Find<HighPage>().ScoreNum.number);
    }

    [Fact]
    public void HighPageShowsTheBestOfTheCurrentModeNotALaterLowerScore()
    {
        GameData data = GameData.getInstance();
        try
        {
            Play.Start();
            data.saveHighSore(0, 500, true);
            // A lower score after 500 does not replace it.
            data.saveHighSore(0, 200, true);
            data.saveHighSore(1, 70, true);
            Play.Click("HighButton");
            Assert.Equal(500, Play.Find<HighPage>().ScoreNum.number);
            // The new mode shows only once the high page is opened again.
            data.scoreMode_Index = 1;
            Play.Click("BackButton");
            Play.Click("HighButton");
            Assert.Equal(70, Play.Find<HighPage>().ScoreNum.number);
        }
        finally
        {
            data.scoreMode_Index = 0;
        }
    }

    [Fact]
    public void LockPageShowsThePromptAndItsButtonsOpenTheirPagesOnceEach()
    {
        Play.Start(locked: true);
        string screen = Program.Show();
        Assert.Null(Play.Find<MenuPage>());
        foreach (string label in new[] { "\"please download from google play!!\"", "Font 240,450 \"download\"", "Font 240,550 \"more game\"" })
            Assert.Contains(label, screen);
        // OnShow is sent by hand, and History cleared after it, so only the three clicks' lines
        // are compared.
        Play.Find<LockPage>().gameObject.SendMessage("OnShow", null);
        Engine.History.Clear();
        Play.Click("DownButtom");
        Play.Click("MoreButtom");
        Play.Click("LockPage/FeedBackBtn");
        Assert.Equal(new[] { "sound: ButtonClip", "open url: https://play.google.com/store/apps/details?id=com.welrotec.candy",
            "sound: ButtonClip", "open url: https://play.google.com/store/apps/developer?id=Welrotec",
            "sound: ButtonClip", "open url: mailto:feedback@welrotec.com?subject=com.welrotec.candy" }, Engine.History);
    }
}
