/*
 * Checks the round's five-minute clock, driven frame by frame through Engine.Step at 30 steps a
 * second: its countdown and time bar, what happens at zero, the time-up window's replay, and the
 * greeting that carries a mode's best into the next round. StartRound, ClearPair, Cells and Clock
 * are internal so PauseTests can reuse them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ClockTests
{
    internal static MainPage StartRound()
    {
        Play.Start();
        Play.Click("PlayButton");
        return Play.Find<MainPage>();
    }

    // Clears a same-kind pair with two taps, the fall waited out unless told not to.
    internal static int ClearPair(MainPage page, bool wait = true)
    {
        Candy[] cells = Cells(page);
        // && binds tighter than ||, so this is the first cell, in row-major order, with a
        // same-kind right neighbour (not in column 5) or one below (not in row 5); a match between
        // cells 8 and 14 picks 8.
        int at = Enumerable.Range(0, 36).First(i => i % 6 < 5 && cells[i + 1].mID == cells[i].mID || i < 30 && cells[i + 6].mID == cells[i].mID);
        // at % 6 is the column and at / 6 the row of the cell whose centre is tapped.
        for (int tap = 0; tap < 2; tap++) Engine.Tap(43 + 74 * (at % 6), 257 + 74 * (at / 6));
        if (wait) Play.Wait(1);
        return page.score;
    }

    internal static Candy[] Cells(MainPage page)
    {
        return Enumerable.Range(0, 36).Select(i => (Candy)page.mMap[i / 6, i % 6]).ToArray();
    }

    internal static string Clock(MainPage page)
    {
        // Numbers are not padded, so four minutes reads 4:0.
        return page.MinNum.number + ":" + page.SecNum.number;
    }

    [Fact]
    public void ClockCountsDownOnceASecondAndTheBarClosesATenthOfTheGapEachFrame()
    {
        MainPage page = StartRound();
        // Play.Start has already run one step, so the first tick comes 29 steps later and then
        // every 30.
        Engine.Step(28);
        Assert.NotEqual("4:59", Clock(page));
        Engine.Step(1);
        Assert.Equal("4:59", Clock(page));
        Engine.Step(29);
        Assert.Equal("4:59", Clock(page));
        Engine.Step(1);
        Assert.Equal("4:58", Clock(page));
        float bar = page.TimerObject.timebar.mask.size2.x;
        Engine.Step(1);
        // With 298 s left the bar aims at 360 * 298 / 300 = 357.6, and each frame covers a tenth
        // of the gap that remains.
        Assert.Equal(bar + (360 * 298f / 300 - bar) / 10, page.TimerObject.timebar.mask.size2.x, 3);
        // This step and the 1739 after it make 58 seconds past 4:58.
        Engine.Step(30 * 58 - 1);
        Assert.Equal("4:0", Clock(page));
        Engine.Step(30);
        Assert.Equal("3:59", Clock(page));
    }

    [Fact]
    public void AtZeroTheClockStopsTheBestIsSavedInputStopsAndTimeUpOpens()
    {
        MainPage page = StartRound();
        int start = Time.frameCount - 1, score = ClearPair(page);
        // Counted from start, 8999 frames leave one second on the clock, and the next step ends
        // the 300 s round.
        Engine.Step(start + 8999 - Time.frameCount);
        Assert.Equal("0:1", Clock(page));
        Assert.False(Play.Shown("TimeUp") || Play.Asked("sound: GameoverClip"));
        Engine.Step();
        Assert.Equal("sound: GameoverClip", Engine.History[^1]);
        Assert.True(score > 0);
        // At zero the round's score becomes the mode-0 best, the menu button is disabled and
        // dimmed, and taps stay silent for ten seconds.
        Assert.Equal(score, GameData.getInstance().getHighScore(0));
        Assert.False(page.MenuButton.mouseEnabled);
        Assert.Equal(0.5f, page.MenuButton.alpha);
        Engine.History.Clear();
        Engine.Tap(43, 257);
        Play.Wait(10);
        Assert.Empty(Engine.History);
        Assert.Equal("0:0", Clock(page));
        Assert.Equal(0, page.TimerObject.timebar.mask.size2.x, 3);
        Assert.Contains("TimeUp 240,400\n      Replay 240,440\n      ReplayTxt 240,440\n        Font 240,440 \"play again\"", Program.Show());
    }

    [Fact]
    public void TimeUpsButtonAnswersOnceOpenThenReshufflesInPlaceAndStartsANewRound()
    {
        MainPage page = StartRound();
        int start = Time.frameCount - 1;
        ClearPair(page);
        Engine.Step(start + 9000 - Time.frameCount);
        Candy[] cells = Cells(page);
        int[] kinds = cells.Select(candy => candy.mID).ToArray();
        // The clicks come at time-up and one second later; the window is still shown just after
        // the second one and closes within two seconds.
        Play.Click("TimeUp/Replay");
        Play.Wait(1);
        Play.Click("TimeUp/Replay");
        Assert.True(Play.Shown("TimeUp"));
        Play.Wait(2);
        Assert.False(Play.Shown("TimeUp"));
        // The same candy objects stay in their cells while their kinds are drawn anew.
        Assert.Equal(cells, Cells(page));
        Assert.NotEqual(kinds, cells.Select(candy => candy.mID));
        Assert.Equal(0, page.score + page.ScoreNum.number);
        Assert.Equal("4:59", Clock(page));
        Assert.True(page.MenuButton.mouseEnabled);
        Assert.Equal(1, page.MenuButton.alpha);
        Assert.True(ClearPair(page) > 0);
    }

    [Fact]
    public void TheNextRoundGreetsWithTheBestOfItsModeWhichALowerScoreKeeps()
    {
        GameData data = GameData.getInstance();
        try
        {
            // GameData is one instance shared by every test, so finally puts the mode back.
            data.scoreMode_Index = 1;
            MainPage page = StartRound();
            int best = ClearPair(page);
            for (int round = 0; round < 2; round++)
            {
                // 300 s run out each round; the second round scores nothing, and its lower 0 must
                // keep the first round's best.
                Play.Wait(300);
                Play.Click("TimeUp/Replay");
                Play.Wait(1);
                Assert.Contains("\"you highscore " + best + "\"", Program.Show());
            }
            // Scores in mode 1 leave mode 0's best untouched.
            Assert.Equal(0, data.getHighScore(0));
        }
        finally
        {
            data.scoreMode_Index = 0;
        }
    }
}
