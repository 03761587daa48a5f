/*
 * Plays the board through screen taps and checks what a player sees and scores: the opening board
 * and tips, marking a group on the first tap, clearing it on the second, the fall and refill, the
 * new-record tip, taps that miss or come during a fall, and the score ceiling. Every test starts
 * from Game, which replays seed 1 with a chosen stored best for mode 0, so the same boards come
 * back each run. Groups, Marked and Clear all build on Group, so the tests never depend on the
 * game's own links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests
{
    /// <summary>
    /// Saves best as the mode-0 high score before Play is clicked, so the page that opens reads it
    /// for its greeting.
    /// </summary>
    static MainPage Game(int best = 0)
    {
        Play.Start(1);
        GameData.getInstance().saveHighSore(0, best, true);
        Play.Click("PlayButton");
        return Play.Find<MainPage>();
    }

    static Candy At(MainPage g, int r, int c) => (Candy)g.mMap[r, c];
    /// <summary>
    /// Cast walks the 2D map in row-major order, so a candy's index is 6 * row + column, which the
    /// refill check in the clear test relies on.
    /// </summary>
    static List<Candy> All(MainPage g) => g.mMap.Cast<Candy>().Take(36).ToList();
    /// <summary>
    /// Cells are 74 pixels with the board's corner at (6, 220), so 43 and 257 are the centre of
    /// cell (0, 0); column 2, row 1 taps (191, 331).
    /// </summary>
    static void Tap(Candy c) => Engine.Tap(43 + 74 * c.mColumn, 257 + 74 * c.mRow);
    /// <summary>
    /// Every member of a group yields that group again, so a group of three appears three times;
    /// [0] is the group of the first candy, in row-major order, that has a same-kind neighbour.
    /// </summary>
    static List<List<Candy>> Groups(MainPage g) => All(g).Select(c => Group(g, c)).Where(x => x.Count > 1).ToList();

    // c's group, from the board, not from the links.
    static List<Candy> Group(MainPage g, Candy c)
    {
        var group = new List<Candy> { c };
        // The list grows while it is walked, so each added candy is searched in turn for same-kind
        // neighbours one step away in row or column, a breadth-first fill; the Contains check
        // stops repeats.
        for (int i = 0; i < group.Count; i++)
            foreach (Candy n in All(g))
                if (n.mID == c.mID && Math.Abs(n.mRow - group[i].mRow) + Math.Abs(n.mColumn - group[i].mColumn) == 1 && !group.Contains(n)) group.Add(n);
        return group;
    }

    // Exactly these candies are marked, with their shadows shown.
    static void Marked(MainPage g, params Candy[] want)
    {
        var set = want.ToHashSet();
        // Both checks compare sets, so order is free and an empty want means nothing is marked and
        // no shadow exists.
        Assert.True(set.SetEquals(All(g).Where(c => c.mState == 1)));
        Assert.True(set.SetEquals(Engine.Find("shadow").Select(s => s.transform.parent.GetComponent<Candy>())));
    }

    static void Clear(MainPage g, List<Candy> group, float wait = 1)
    {
        // The first tap marks the group and the second clears it; the wait lets the fall finish
        // before any later tap.
        Tap(group[^1]);
        Tap(group[^1]);
        Play.Wait(wait);
    }

    [Fact]
    public void OpensWithAFullBoardScore0AndTheBestAsATipThatCloses()
    {
        Game();
        Assert.False(Play.Shown("Tip"));
        MainPage g = Game(120);
        string screen = Program.Show();
        // Each candy must be drawn at its cell centre with the sprite of its kind, and every kind
        // from 1 to CNADYTYPE must appear on the opening board.
        foreach (Candy c in All(g))
            Assert.Contains($"      Candy {43 + 74 * c.mColumn},{257 + 74 * c.mRow} kind {c.mID}\n        candy{c.mID} ", screen);
        Assert.Equal(Enumerable.Range(1, GameConfig.CNADYTYPE), All(g).Select(c => c.mID).Distinct().OrderBy(k => k));
        Assert.Equal(0, g.ScoreNum.number);
        Assert.Contains("\"you highscore 120\"", screen);
        // The best-score tip appears within two seconds and is gone two seconds after that.
        Play.Wait(2);
        Assert.True(Play.Shown("Tip"));
        Play.Wait(2);
        Assert.False(Play.Shown("Tip"));
    }

    [Fact]
    public void TapMarksTheGroupALoneCandyNothingAnotherGroupMovesIt()
    {
        MainPage g = Game();
        // b holds none of a's candies, so the second tap moves the mark instead of clearing.
        List<Candy> a = Groups(g)[0], b = Groups(g).First(x => !x.Contains(a[0]));
        Tap(a[^1]);
        Assert.Equal("sound: ClickClip", Engine.History[^1]);
        Marked(g, a.ToArray());
        Tap(b[0]);
        Marked(g, b.ToArray());
        // A lone candy cancels the mark and marks nothing in its place.
        Tap(All(g).First(c => Group(g, c).Count == 1));
        Assert.Equal("sound: CancelClip", Engine.History[^1]);
        Marked(g);
    }

    [Fact]
    public void SecondTapClearsScoresPopsFallsRefillsAndTapsWorkAgain()
    {
        MainPage g = Game();
        List<Candy> before = All(g), pair = Groups(g).First(x => x.Count == 2 && x[0].mColumn == x[1].mColumn);
        // mid is the y of the line between the pair's two cells: a pair in rows 0 and 1 gives 220
        // + 74 + 0 = 294.
        int col = pair[0].mColumn, mid = 220 + 74 + 74 * pair.Min(c => c.mRow);
        List<Candy> stay = before.Where(c => c.mColumn == col).Except(pair).ToList();
        // A pair scores 20; the shown number counts up from 0 while the +20 pops up around the
        // cleared cells.
        Clear(g, pair, 0);
        Assert.Equal("sound: ClearClip", Engine.History[^1]);
        Assert.Equal(20, g.score);
        Assert.InRange(g.ScoreNum.number, 0, 19);
        PopScoreStyle pop = Play.Find<PopScoreStyle>();
        Assert.Contains("\"+20\"", Program.Show());
        Assert.InRange(pop.x, 43 + 74 * col - 38, 43 + 74 * col + 38);
        Assert.InRange(pop.y, mid - 8, mid + 37);
        // 0.2 s in, the column's topmost kept candy is still moving, strictly between the y of row
        // 0 (37) and row 2 (185).
        Play.Wait(0.2f);
        Assert.InRange(stay[0].y, 38, 184);
        Play.Wait(1);
        Assert.Null(Play.Find<PopScoreStyle>());
        Assert.Equal(20, g.ScoreNum.number);
        // Candies move toward row 0; refills take rows 5, 4.
        for (int i = 0; i < 36; i++)
        {
            Candy at = All(g)[i];
            int r = i / 6, c = i % 6;
            // In the cleared column stay[r] is the r-th kept candy from the top, so rows 0 to 3
            // hold them in order and the pair's own two objects return as the refills; each ends
            // centred on its cell.
            if (c != col || r < 4) Assert.Same(c != col ? before[6 * r + c] : stay[r], at);
            else Assert.Contains(at, pair);
            Assert.True(at.visible && at.mID > 0 && at.mID <= GameConfig.CNADYTYPE);
            Assert.Equal((37 + 74 * c, 37 + 74 * r), ((int)Math.Round(at.x), (int)Math.Round(at.y)));
        }
        // A group of three scores 35.
        List<Candy> next = Groups(g).First(x => x.Count == 3 && x.Any(c => c.mColumn == col));
        Tap(next[0]);
        Marked(g, next.ToArray());
        Tap(next[0]);
        Assert.Equal(20 + 35, g.score);
    }

    [Fact]
    public void NewRecordTipShowsOnceOnPassingAStoredBestNoneWithout()
    {
        MainPage g = Game();
        Clear(g, Groups(g)[0]);
        Assert.False(Play.Shown("Tip"));
        // The stored best now equals what one clear scores on this seed, so the first clear only
        // ties it and shows no tip; the second passes it.
        g = Game(g.score);
        Play.Wait(4);
        Clear(g, Groups(g)[0]);
        Assert.False(Play.Shown("Tip"));
        Clear(g, Groups(g)[0]);
        Assert.Contains("\"Highscore,new Record!\"", Program.Show());
        // Once the record tip has closed, later clears do not show it again.
        Play.Wait(4);
        Clear(g, Groups(g)[0]);
        Assert.False(Play.Shown("Tip"));
    }

    [Fact]
    public void TapsOutsideTheBoardOrDuringTheFallDoNothing()
    {
        MainPage g = Game();
        Engine.History.Clear();
        // The first four points lie one pixel outside each edge of the board, which spans x 6 to
        // 449 and y 220 to 663; the last two are its top-left and bottom-right corners.
        foreach (var (x, y) in new[] { (5, 257), (450, 257), (43, 219), (43, 664), (6, 220), (449, 663) })
            Engine.Tap(x, y);
        // Only the corners (lone candies) are on the board.
        Assert.Equal(new[] { "sound: CancelClip", "sound: CancelClip" }, Engine.History);
        // With no wait the fall is still running, and taps on groups must neither sound nor mark.
        Clear(g, Groups(g)[0], 0);
        Engine.History.Clear();
        foreach (List<Candy> x in Groups(g).Take(3))
            Tap(x[0]);
        Assert.Empty(Engine.History);
        Marked(g);
    }

    [Fact]
    public void ScoreStopsAt999999()
    {
        MainPage g = Game();
        g.score = 999990;
        // A clear on top of 999990 would pass 999999; both the score and the shown number stop
        // there.
        Play.Wait(2);
        Clear(g, Groups(g)[0]);
        Assert.Equal(999999, g.score);
        Assert.Equal(999999, g.ScoreNum.number);
    }
}
