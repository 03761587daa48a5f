/*
 * Checks the pause window that the game page's menu button opens: what stops while it is open,
 * when its buttons answer, the interstitial ads pauses ask for, and what Resume, Replay and Menu
 * each do to the clock, board, score and saved best. Pause fills the static page and score fields,
 * so the tests that read them call it first; the assembly runs tests one at a time, so no two
 * tests share these fields at once.
 */
using System.Linq;
using UnityEngine;
using Welrotec.Core.Utils;
using Xunit;

public class PauseTests
{
    private static MainPage page;
    private static int score;

    private static void Pause()
    {
        page = ClockTests.StartRound();
        score = ClockTests.ClearPair(page);
        Play.Click("MenuButton");
        // Half a second lets the window finish opening, so its buttons answer.
        Play.Wait(0.5f);
    }

    [Fact]
    public void MenuButtonStopsClockAndInputAndOpensPauseWindowWhoseButtonsWaitForItsTween()
    {
        page = ClockTests.StartRound();
        Play.Wait(1);
        Play.Click("MenuButton");
        Assert.Equal("sound: ButtonClip", Engine.History[^1]);
        Assert.False(page.MenuButton.mouseEnabled);
        Assert.Equal(0.5f, page.MenuButton.alpha);
        // Clicked before the window has opened, Resume is ignored: ten seconds on, the clock still
        // reads 4:59 and a tap on a candy logs nothing.
        Play.Click("Resume");
        Play.Wait(10);
        Engine.Tap(43, 257);
        // The last two lines are the menu click and the banner the window asks for at (240, 100);
        // neither the Resume click nor the tap added any.
        Assert.Equal(new[] { "sound: ButtonClip", "ad: banner at 240,100" }, Engine.History.Skip(Engine.History.Count - 2));
        Assert.Equal("4:59", ClockTests.Clock(page));
        foreach (string label in new[] { "320 \"resume", "400 \"back menu", "480 \"play again" })
            Assert.Contains(label, Program.Show());
    }

    [Fact]
    public void TwoPausesInTenAskAnInterstitial()
    {
        ClockTests.StartRound();
        // Each cycle is 0.5 s open and 0.6 s after Resume; at two in ten, 100 pauses should ask
        // about 20 interstitials, and 15 to 25 leaves room either side.
        for (int i = 0; i < 100; i++)
        {
            Play.Click("MenuButton");
            Play.Wait(0.5f);
            Play.Click("Resume");
            Play.Wait(0.6f);
        }
        Assert.InRange(Engine.History.Count(line => line == "ad: interstitial"), 15, 25);
    }

    [Fact]
    public void ResumeClosesTheWindowAndTheClockGoesOnFromWhereItStopped()
    {
        page = ClockTests.StartRound();
        // 56 steps leave the clock at 4:59 a few frames short of its next tick, which ClockTests
        // places 59 steps after Start; ten paused seconds must not reach it, while 0.7 s after
        // Resume does.
        Engine.Step(56);
        Play.Click("MenuButton");
        Play.Wait(10);
        Play.Click("Resume");
        Play.Wait(0.7f);
        Assert.False(Play.Shown("PauseWin"));
        // Closing the window hides its banner and restores the menu button.
        Assert.True(Play.Asked("ad: banner hidden"));
        Assert.Equal("4:58", ClockTests.Clock(page));
        Assert.Equal(1, page.MenuButton.alpha);
        Assert.True(ClockTests.ClearPair(page) > 0);
    }

    [Fact]
    public void ReplaySavesTheBestAndStartsANewRoundOnAReshuffledBoard()
    {
        Pause();
        Candy[] cells = ClockTests.Cells(page);
        int[] kinds = cells.Select(candy => candy.mID).ToArray();
        Play.Click("Replay");
        Play.Wait(2);
        Assert.Equal(score, GameData.getInstance().getHighScore(0));
        // Replay keeps the candy objects in place with new kinds and resets both the score and its
        // display to 0.
        Assert.Equal(cells, ClockTests.Cells(page));
        Assert.NotEqual(kinds, cells.Select(candy => candy.mID));
        Assert.Equal(0, page.score + page.ScoreNum.number);
        Assert.Equal("4:59", ClockTests.Clock(page));
        Assert.True(ClockTests.ClearPair(page) > 0);
    }

    [Fact]
    public void MenuDisposesTheClockSavesTheBestAndOpensTheMenuPage()
    {
        Pause();
        // The Timer is found by its object's name before Menu is clicked, so deleted can still be
        // read after the page has gone.
        Timer clock = Engine.Find("timeObejct").Single().GetComponent<Timer>();
        Play.Click("Menu");
        Play.Wait(1);
        Assert.True(clock.deleted);
        Assert.Equal(score, GameData.getInstance().getHighScore(0));
        Assert.NotNull(Play.Find<MenuPage>());
        Assert.Null(Play.Find<MainPage>());
    }

    [Fact]
    public void MenuButtonDoesNothingDuringAFallWhilePausedOrAfterTimeUp()
    {
        page = ClockTests.StartRound();
        // Without the wait the fall is still running: the click sounds but opens no window.
        ClockTests.ClearPair(page, false);
        Play.Click("MenuButton");
        Assert.Equal("sound: ButtonClip", Engine.History[^1]);
        Assert.False(Play.Shown("PauseWin"));
        Play.Wait(1);
        Play.Click("MenuButton");
        // Two clicks in a row must open only one window.
        Play.Click("MenuButton");
        Assert.Single(Engine.Find("PauseWin"));
        Play.Wait(1);
        Play.Click("Resume");
        // 300 s run the round out, after which the menu button opens nothing.
        Play.Wait(300);
        Play.Click("MenuButton");
        Assert.False(Play.Shown("PauseWin"));
    }

    [Fact]
    public void SoundButtonFlipsTheFlagAndTheCrossOnTheGamePage()
    {
        Play.Start();
        Play.Click("MenuPage/SoundBtn");
        Play.Click("PlayButton");
        // Muting on the menu carries over to the game page's cross.
        Assert.True(Play.Shown("MainPage/SoundX"));
        Play.Click("MainPage/SoundBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("sound", 0));
        Assert.False(Play.Shown("SoundX"));
        Play.Click("MainPage/SoundBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
        Assert.True(Play.Shown("MainPage/SoundX"));
        // The click that mutes still logs ButtonClip, while the menu-button click after it logs
        // none.
        Assert.Equal("sound: ButtonClip", Engine.History[^1]);
        Engine.History.Clear();
        Play.Click("MenuButton");
        Assert.DoesNotContain("sound: ButtonClip", Engine.History);
    }
}
