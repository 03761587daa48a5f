/*
 * Runs a timed tap-to-clear game on a 6 by 6 grid of Candy objects. The first OnShow builds the
 * board container, mask and input layer, fills mMap with random candies linked to their four
 * neighbours, attaches a timer and calls newGame. Tapping an unselected candy runs Search, which
 * collects and highlights its same-ID group in closedList. Tapping a highlighted candy runs
 * Destroy, which scores the group, packs each column toward row 0 and reuses the removed objects
 * as new candies; onEnterFrame_Fly then animates them and rebuilds the links. doTimer counts the
 * round down, and doTimerEnd saves the score and shows the time-up window.
 */
using System;
using System.Collections;
using UnityEngine;

using Welrotec.Core;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Events;
using Welrotec.Core.Particle;
using Welrotec.Core.Utils;
using Array = Welrotec.Core.Utils.Array;
using Event = Welrotec.Core.Events.Event;

public class MainPage:PageInterface
{
    private int _level = -1;
    public FireCracker FireCracker_link;
    private DisplayObjectContainer particleSprite;

    private bool Show_ad = false;
    private int level_ad = 0;
    private int BeforeScore = 0;
    private int _score = 0;
    /// <summary>
    /// Whether the new-record tip is used up for this round; newGame clears it.
    /// </summary>
    private bool newRecord = false;
    /// <summary>
    /// Best score for the current mode. newGame loads it from GameData, and the score setter raises
    /// it whenever the score passes it.
    /// </summary>
    private int _highScores = 0;
    public SimpleButton MenuButton;
    public SimpleButton SoundBtn;
    public GameObject SoundX;
    public GameScoreScript ScoreNum;
    public GameScoreScript MinNum;
    public GameScoreScript SecNum;
    public GameTimer TimerObject;
    public Candy Candy_link;
    public DisplayObjectContainer MaskBackGround;
    public TimeUp TimeUp_link;
    public PauseWin PauseWin_link;
    public PopScoreStyle PopScoreStyle_link;

    private PauseWin PauseWinObject;
    private TimeUp TimeUp_object;
    InteractiveObject mouse_layer = null;
    private DisplayObjectContainer container_mc;
    /// <summary>
    /// Board cells indexed [row, column], six by six. Destroy leaves removed cells null while it
    /// packs columns, but every cell holds a candy again before it returns.
    /// </summary>
    public Array mMap;
    /// <summary>
    /// Set during the fall animation, while paused and after time up. MenuHandle refuses to open
    /// the pause window while it is set, and the board takes no taps.
    /// </summary>
    private bool gamepause = true;
    /// <summary>
    /// Candies of the last group Search found, starting with the tapped one. Destroy also drains
    /// this list as the pool of objects that refill emptied cells.
    /// </summary>
    private ArrayList closedList;
    private ArrayList openList;
    private ArrayList flyList;
    /// <summary>
    /// Fall animation progress from 0 to 1, advanced by 0.1 per frame.
    /// </summary>
    private float ipo;
    /// <summary>
    /// Starting seconds of a round, kept so the remaining time can be turned into a 0 to 1 ratio
    /// for TimerObject.
    /// </summary>
    private int maxtime;
    private int times;
    private int _second;
    private int _minute;
    private Timer timer;

    public int level
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
        }
    }
    public int score
    {
        get
        {
            return _score;
        }
        set
        {
            BeforeScore = _score;
            _score = value;
            // A drop skips the tween and the display jumps to the new value; any value at or below
            // 0 is stored as 0. An example is newGame setting 0 after a scored round.
            if (BeforeScore > _score) 
            {
                BeforeScore = _score;
                if (_score <= 0) BeforeScore = _score = 0;
                ScoreNum.setNumber(_score);
                return;
            }
            // The tween step is the gain divided by 30, with a floor of 5. Going from 0 to 300
            // gives step 10; from 0 to 35 gives 1, which is raised to 5. An equal value also lands
            // here and tweens by 0.
            int addNum = (_score - BeforeScore) / 30;
            if (addNum < 5) addNum = 5;
            Hashtable ht = new Hashtable();
            ht.Add("addNum", addNum);
            ScoreNum.TweenToNumber(_score - BeforeScore, ht);
            if (_score > highScores)
            {
                // Once newRecord is set, no further tip is shown that round. When the stored best is
                // 0, the flag is set without a tip, so a first score does not count as a new record.
                if (newRecord ==false)
                {
                        if (highScores == 0)
                            newRecord = true;
                        if (newRecord == false)
                            showNewRecord();
                 }
                 highScores = _score;
            }
        }
    }
    public int highScores
    {
        get
        {
            return _highScores;
        }
        set
        {
            _highScores = value;
        }
    }

    public int second
    {
        get { return _second; }
        set
        {
            // SecNum is written only on a change; the minute setter below does the same for
            // MinNum.
            if (value != _second)
            {
                _second = value;
                SecNum.setNumber(_second);
            }
        }
    }

    public int minute
    {
        get { return _minute; }
        set {
            if (value != _minute)
            {
                _minute = value;
                MinNum.setNumber(_minute);
            }
        }
    }

    // show highscore...
    public void showNewRecord()
    {
        newRecord = true;
        // Tip settings: sortId 21 on the "win" layer at scale 1.1 with a 1000-wide row, the same
        // layer and id as the best-score tip in newGame.
        Hashtable para = new Hashtable();
        para.Add("offY", -15.0f);
        para.Add("fontWidth", 16.0f);
        para.Add("sortLayer", "win");
        para.Add("sortId", 21);
        para.Add("scale", 1.1f);
        para.Add("rowWidth", 1000.0f);
        para.Add("align", ImageText.alignCenter);
        ShowTip("font1", "Highscore,new Record!", para);
    }


    public void OnInit(int PAGE_INDEX)
	{
		base.OnInit (PAGE_INDEX);
        if (GameData.getInstance().earn_gem != 0)
        {
            if (!publicMethods.CheckEarnTime())
            {
            }
        }
		// The expression reads (!sound) == true, so the SoundX marker is visible exactly when
		// sound is off. SoundBtnHandle repeats this after toggling.
		SoundX.SetActive (!GameData.getInstance ().sound==true);

        ScoreNum.init();
        MinNum.init();
        SecNum.init();
    }

    public void OnShow(Hashtable Para)
	{
        if (!init)
        {
            PageName = "MainPage";
            init = true;

            base.OnShow(Para);
            TimerObject.Init();

            container_mc = stage.GetObject().gameObject.AddComponent<DisplayObjectContainer>();
            addChild(container_mc);
            container_mc.name = "container_mc";

            addChild(MaskBackGround, false);
            MaskBackGround.gameObject.SetActive(true);
            MaskBackGround.gameObject.AddComponent<MeshFilter>();
            MaskBackGround.gameObject.AddComponent<MeshRenderer>();
            MaskBackGround.mask.type = SpriteMask.Type.Rectangle;
            MaskBackGround.mask.size2 = new Vector2(446.0f, 446.0f);
            MaskBackGround.mask.pivot = new UnityEngine.Vector2(-0.04f, 1.42f);
            MaskBackGround.mask.inverted = true;
         

            // A separate input layer takes board taps. containerMouseEvent reads its world mouse
            // position, and its ENTER_FRAME event also drives the fall animation.
            mouse_layer = stage.GetObject().gameObject.AddComponent<InteractiveObject>();
            addChild(mouse_layer, false);
            mouse_layer.InteractiveRect = new Rect(0, 0, 4.8f, 8.0f);

            // The container offset is subtracted when mapping taps and added when placing score
            // pop-ups, so both follow it if it changes.
            container_mc.x = 6.0f;
            container_mc.y = 220.0f;

            mMap = new Array(6, 6, null);
            gamepause = true;

            int i = 0;
            int j = 0;
            while (i != 6)
            {
                mMap.Add(new ArrayList());
                j = 0;
                while (j != 6)
                {
                    Candy shape = (Candy)GameObject.Instantiate(Candy_link);
                    container_mc.addChild(shape);
                    shape.init();
                    // Random.Range with int bounds excludes the upper bound, so IDs run from 1 to
                    // CNADYTYPE. gotoAndStop shows the frame for that ID.
                    shape.mID = UnityEngine.Random.Range(0, GameConfig.CNADYTYPE) + 1;
                    shape.mDown = null;
                    shape.mLeft = null;
                    shape.mRight = null;
                    shape.mUp = null;

                    // Each new candy links only to its left and upper neighbours and sets their
                    // right and down links back. Once the grid is full, every candy has all four
                    // links, with null on the border.
                    if (j > 0)
                    {
                        if (mMap[i, (j - 1)] != null)
                        {
                            shape.mLeft = (mMap[i, (j - 1)] as Candy);
                        }
                        else
                        {
                            shape.mLeft = null;
                        } 
                        if (shape.mLeft != null)
                        {
                            shape.mLeft.mRight = shape;
                        }
                    }
                    if (i > 0)
                    {
                        if (mMap[(i - 1), j] != null)
                        {
                            shape.mUp = (mMap[(i - 1), j] as Candy);
                        }
                        else
                        { 
                            shape.mUp = null;
                        }
                            if (shape.mUp != null)
                        {
                            shape.mUp.mDown = shape;
                        }
                    }
                    shape.mColumn = j;
                    shape.mRow = i;
                    shape.mState = 0;
                    // i is the row and j the column, so x comes from j: column 2 sits at
                    // CANDYINITX + 2 * CANDYSIZE.
                    shape.mX = GameConfig.CANDYINITX + j * GameConfig.CANDYSIZE;
                    shape.mY = GameConfig.CANDYINITY + i * GameConfig.CANDYSIZE;
                    shape.x = shape.mX;
                    shape.y = shape.mY;
                    shape.gotoAndStop(shape.mID);
                    shape.HideBack();
                    mMap[i, j] = shape;
                    j++;
                }
                i++;
            }

            MenuButton.addEventListener(MouseEvent.MOUSE_UP, MenuHandle);
            SoundBtn.addEventListener(MouseEvent.MOUSE_UP, SoundBtnHandle);
            timer = stage.GetObject().gameObject.AddComponent<Timer>();
            addChild(timer);
            timer.name = "timeObejct";

            timer.init(1, 1, 10000);
            timer.addEventListener(TimerEvent.TIMER, doTimer);

            newGame();
            mouse_layer.addEventListener(MouseEvent.MOUSE_DOWN, containerMouseEvent);
        }
	}
    public void newGame()
    {
        openList = new ArrayList();
        closedList = new ArrayList();
        flyList = new ArrayList();
        ipo = 0;
        // A round lasts 300 seconds; 300 % 60 = 0 and 300 / 60 = 5, so the clock shows 5:00.
        times = maxtime = 300;
        ScoreNum.ReInit(0);
        score = 0;
        newRecord = false;
        second = (times % 60);
        minute = Mathf.FloorToInt(times / 60);
        // Drops any fall animation still attached before the flag below reopens the board.
        mouse_layer.removeEventListener(Event.ENTER_FRAME, onEnterFrame_Fly);
        timer.reset();
        timer.start();
        gamepause = false;
        MenuButton.mouseEnabled = true;
        MenuButton.alpha = 1;
        mouse_layer.mouseEnabled = true;
        highScores = GameData.getInstance().getHighScore(GameData.getInstance().scoreMode_Index);
        // The best-score tip appears only when a stored score above 0 exists.
        if (highScores != 0 && highScores > 0)
        {
            Hashtable para = new Hashtable();
            para.Add("offY", -17.0f);
            para.Add("fontWidth", 17.0f);
            para.Add("sortLayer", "win");
            para.Add("sortId", 21);
            para.Add("rowWidth", 1000.0f);
            para.Add("align", ImageText.alignCenter);
            ShowTip("font1", "you highscore " +highScores, para);
        }
    }
    public void containerMouseEvent()
    {
        if (gamepause) return;
        // Maps the tap to a cell, with i as the column from x and j as the row from y, which is
        // why mMap is read as [j, i]. Adding half a cell before dividing centres each cell on its
        // candy position. A tap within half a cell either side of column 0's x gives i = 0.
        int i = Mathf.FloorToInt((mouse_layer.worldMouseX - container_mc.x - GameConfig.CANDYINITX + GameConfig.CANDYSIZE / 2) / GameConfig.CANDYSIZE);
        int j = Mathf.FloorToInt((mouse_layer.worldMouseY - container_mc.y - GameConfig.CANDYINITY + GameConfig.CANDYSIZE / 2) / GameConfig.CANDYSIZE);
        if ((i >= 0 && i <= 5) && (j >= 0 && j <= 5))
        {
            Candy candy = mMap[j, i] as Candy;
            if (candy != null)
            {
                // State 0 means the candy is not selected, so the tap selects its group. State 1
                // means it is part of the highlighted group, so the tap clears the whole
                // closedList, not only this candy.
                switch (candy.mState)
                {
                    case 0:
                        Search(candy);
                        break;
                    case 1:
                        Destroy();
                        break;
                }
            }     
        }
    }



    private void FlyScore(float xx, float yy, int tmpscore)
    {
        PopScoreStyle popScore = (PopScoreStyle)GameObject.Instantiate(PopScoreStyle_link);
        addChild(popScore,true);
        popScore.x = container_mc.x + GameConfig.CANDYINITX+xx;
        popScore.y = container_mc.y + GameConfig.CANDYINITY+yy;
        popScore.init(tmpscore,0,0 ,null);
    }

    public void Destroy()
    {
        int column = 0;
        int row = 0;
        int added = 0;
        Candy candy;
        Sound.PlaySound(GameConfig.ClearClip, 1, 0, 0);

        int tmpscore = 0;
        // Groups above 2 earn 5 extra for each candy beyond the second: 2 gives 20, 3 gives 35 and
        // 5 gives 65. Search leaves state 1 only on groups of 2 or more, so closedList is never
        // empty here.
        if (closedList.Count > 2)
        {
            tmpscore = (int)(closedList.Count * 10 + (closedList.Count - 2) * 5);
        }
        else
        {
            tmpscore = (int)(closedList.Count * 10);
        }
        // The pop-up sits midway between the tapped candy, which is first in closedList, and the
        // last candy Search reached.
        float xx = ((closedList[0] as Candy).x + (closedList[closedList.Count-1] as Candy).x)/2;
        float yy = ((closedList[0] as Candy).y + (closedList[closedList.Count-1] as Candy).y)/2;
        FlyScore( xx,  yy,  tmpscore);
        score = Mathf.Max(0, Mathf.Min(999999, score + tmpscore));
        int index = 0;
        // Removed candies are hidden and their cells nulled, but the objects stay in closedList
        // for reuse below.
        while (index < closedList.Count)
        {
            candy = closedList[index] as Candy;
            mMap[candy.mRow, candy.mColumn] = null;
            candy.visible = false;
            index++;
        }
        flyList = new ArrayList();
        column = 0;
        // Packs each column toward row 0. emptyCount counts the nulls seen so far, and each candy
        // after a gap has its row lowered by that many. For a column of [A, null, B, null, null,
        // C], B goes from row 2 to 1 and C from row 5 to 2. Moved candies keep their old mY as the
        // animation start.
        while (column != 6)
        {
            int emptyCount = 0;
            row = 0;
            while (row != 6)
            {
                candy = mMap[row, column] as Candy;
                if (candy == null)
                {
                    emptyCount++;
                }
                else if (emptyCount != 0)
                {
                    candy.mRow = candy.mRow - emptyCount;
                    candy.mNewY = GameConfig.CANDYINITY + candy.mRow * GameConfig.CANDYSIZE;
                    mMap[candy.mRow, candy.mColumn] = candy;
                    mMap[row, column] = null;
                    flyList.Add(candy);
                }
                row++;
            }
            // Takes objects from the end of closedList, one per emptied cell, so the pool is empty
            // once every column is done. Each refill gets a new random ID and fills rows 5, 4, 3
            // and onward. It starts emptyCount rows further out: with emptyCount 3, the first goes
            // to row 5 and starts from row 8.
            if (emptyCount != 0)
            {
                added = 0;
                while (added != emptyCount)
                {
                    candy = closedList[closedList.Count - 1] as Candy;
                    closedList.RemoveAt(closedList.Count - 1);
                    candy.mID = UnityEngine.Random.Range(0, GameConfig.CNADYTYPE) + 1;
                    candy.mColumn = column;
                    candy.mRow = 5 - added;
                    candy.mState = 0;
                    candy.mNewY = GameConfig.CANDYINITY + candy.mRow * GameConfig.CANDYSIZE;
                    candy.mX = GameConfig.CANDYINITX + candy.mColumn * GameConfig.CANDYSIZE;
                    candy.mY = GameConfig.CANDYINITY + (candy.mRow + emptyCount) * GameConfig.CANDYSIZE;
                    candy.visible = true;
                    candy.x = candy.mX;
                    candy.y = candy.mY;
                    candy.gotoAndStop(candy.mID);
                    candy.HideBack();
                    mMap[candy.mRow, candy.mColumn] = candy;
                    flyList.Add(candy);
                    added++;
                }
            }
            column++;
        }
        // Restarts the animation, blocks taps until it ends, and lets the input layer's frame
        // event drive it.
        ipo = 0;
        gamepause = true;
        mouse_layer.addEventListener(Event.ENTER_FRAME, onEnterFrame_Fly);
    }

    public void onEnterFrame_Fly()
    {
        int row = 0;
        int column = 0;
        Candy candy;
        // At ipo 1 the fall ends: each flying candy snaps to its row, its cell is written again,
        // all links are rebuilt, the handler is removed and taps are allowed again. The Mathf.Min
        // cap below is what makes ipo reach exactly 1, since summed 0.1 steps may fall short.
        if (ipo == 1)
        {
            int index = 0;
            while (index < flyList.Count)
            {
                candy = flyList[index] as Candy;
                candy.mY = GameConfig.CANDYINITY + candy.mRow * GameConfig.CANDYSIZE;
                candy.y = candy.mY;
                mMap[candy.mRow, candy.mColumn] = candy;
                index++;
            }
            row = 0;
            while (row != 6)
            {
                mMap.Add(new Array(0, 0, null));
                column = 0;
                while (column != 6)
                {
                    candy = mMap[row, column] as Candy;
                    // Links are cleared and rebuilt in the same left-and-up order as at setup,
                    // because candies changed rows. A cell's right and down links are set by later
                    // cells, after its own clear.
                    candy.mDown = null;
                    candy.mLeft = null;
                    candy.mRight = null;
                    candy.mUp = null;
                    if (column > 0)
                    {
                        if (mMap[row, (column - 1)] != null)
                        {
                            candy.mLeft = mMap[row, (column - 1)] as Candy;
                        }
                        else
                        {
                            candy.mLeft = null;
                        }
                        if (candy.mLeft != null)
                        {
                            candy.mLeft.mRight = candy;
                        }
                    }
                    if (row > 0)
                    {
                        if (mMap[(row - 1), column] != null)
                        {
                            candy.mUp = mMap[(row - 1), column] as Candy;
                        }
                        else
                        {
                            candy.mUp = null;
                        }
                        if (candy.mUp != null)
                        {
                            candy.mUp.mDown = candy;
                        }
                    }
                    column++;
                }
                row++;
            }
            mouse_layer.removeEventListener(Event.ENTER_FRAME, onEnterFrame_Fly);
            gamepause = false;
        }
        else
        {
            int index = 0;
            while (index < flyList.Count)
            {
                candy = flyList[index] as Candy;
                // Interpolates from the start mY toward mNewY. At ipo 0.5, a candy starting at 300
                // with a target of 200 is drawn at 250.
                candy.y = candy.mY - (candy.mY - candy.mNewY) * ipo;
                index++;
            }
            ipo = Mathf.Min(1, ipo + 0.1f);
        }
    }

    public void Search(Candy candy)
    {
        // Clears the previously highlighted group first, so only one group is selected at a time.
        int index = 0;
        while (index < closedList.Count)
        {
            (closedList[index] as Candy).mState = 0;
            (closedList[index] as Candy).HideBack();
            index++;
        }
        openList = new ArrayList();
        closedList = new ArrayList();
        // Setting state 1 before pushing marks a candy as visited, so no candy enters openList
        // twice. Popping from the end makes the search depth first.
        candy.mState = 1;
        openList.Add(candy);
        candy.ShowBack();
        while (openList.Count != 0)
        {
            candy = openList[openList.Count - 1] as Candy;
            openList.RemoveAt(openList.Count - 1);
            // Only unvisited neighbours with the same mID join the group.
            if (candy.mDown != null && candy.mDown.mState == 0 && candy.mDown.mID == candy.mID)
            {
                candy.mDown.mState = 1;
                openList.Add(candy.mDown);
            }
            if (candy.mLeft != null && candy.mLeft.mState == 0 && candy.mLeft.mID == candy.mID)
            {
                candy.mLeft.mState = 1;
                openList.Add(candy.mLeft);
            }
            if (candy.mRight != null && candy.mRight.mState == 0 && candy.mRight.mID == candy.mID)
            {
                candy.mRight.mState = 1;
                openList.Add(candy.mRight);
            }
            if (candy.mUp != null && candy.mUp.mState == 0 && candy.mUp.mID == candy.mID)
            {
                candy.mUp.mState = 1;
                openList.Add(candy.mUp);
            }
            closedList.Add(candy);
        }
        // A lone candy is not a group. It is reset to state 0, so tapping it again searches again
        // instead of clearing it. It stays in closedList, and the next Search resets it.
        if (closedList.Count < 2)
        {
            Sound.PlaySound(GameConfig.CancelClip, 1, 0, 0);
            int resetIndex = 0;
            while (resetIndex < closedList.Count)
            {
                (closedList[resetIndex] as Candy).mState = 0;
                (closedList[resetIndex] as Candy).HideBack();
                resetIndex++;
            }
        }
        else
        {
            Sound.PlaySound(GameConfig.ClickClip, 1, 0, 0);
            int showIndex = 0;
            while (showIndex < closedList.Count)
            {
                (closedList[showIndex] as Candy).ShowBack();
                showIndex++;
            }
        }
    }

    private void doTimer()
    {
        // Each tick takes off one second. At 0 the timer stops, the round ends, and the clock
        // still updates to 0:00 afterwards. The bar ratio is times / maxtime, for example 150 /
        // 300 = 0.5.
        times--;
        if (times <= 0)
        {
            times = 0;
            timer.stop();
            doTimerEnd();
        }
        second = (times % 60);
        minute = Mathf.FloorToInt(times / 60);
        TimerObject.ChangeTimer((1.0f * times) / maxtime);
    }
    public void doTimerEnd()
    {
        Sound.PlaySound(GameConfig.GameoverClip, 1, 0, 0);
        // Blocks taps and pausing before the score is saved and the time-up window is shown.
        gamepause = true;
        GameData.getInstance().saveHighSore(GameData.getInstance().scoreMode_Index, score, true);
        showTimeUp();
    }

    public void showTimeUp()
    {
        
        // Dims and disables the menu button and board input; newGame turns them back on.
        MenuButton.mouseEnabled = false;
        MenuButton.alpha = 0.5f;
        mouse_layer.mouseEnabled = false;
        TimeUp_object = (TimeUp)GameObject.Instantiate(TimeUp_link);
        addChild(TimeUp_object, false);
        TimeUp_object.init();
    }

    /// <summary>
    /// Closing the time-up window always starts a fresh round. Type is not read; the board is
    /// rerolled and newGame resets time and score.
    /// </summary>
    public void closeTimeUpHandle(string Type)
    {
        if (TimeUp_object != null)
        {
            TimeUp_object.Dispose();
            TimeUp_object = null;
        }
        resetData();
        newGame();
    }

    /// <summary>
    /// Rerolls the board in place, reusing the 36 existing candies with new IDs, state 0, cell
    /// positions and fresh links. Every cell is read as a candy, so all cells must be filled, which
    /// holds once Destroy has returned.
    /// </summary>
    public void resetData()
    {
        int row = 0;
        int column = 0;
        while (row != 6)
        {
            column = 0;
            while (column != 6)
            {
                Candy shape = mMap[row, column] as Candy;
                shape.mID = UnityEngine.Random.Range(0, GameConfig.CNADYTYPE) + 1;
                shape.mDown = null;
                shape.mLeft = null;
                shape.mRight = null;
                shape.mUp = null;

                if (column > 0)
                {
                    if (mMap[row, (column - 1)] != null)
                    {
                        shape.mLeft = (mMap[row, (column - 1)] as Candy);
                    }
                    else
                    {
                        shape.mLeft = null;
                    }
                    if (shape.mLeft != null)
                    {
                        shape.mLeft.mRight = shape;
                    }
                }
                if (row > 0)
                {
                    if (mMap[(row - 1), column] != null)
                    {
                        shape.mUp = (mMap[(row - 1), column] as Candy);
                    }
                    else
                    {
                        shape.mUp = null;
                    }
                    if (shape.mUp != null)
                    {
                        shape.mUp.mDown = shape;
                    }
                }
                shape.mColumn = column;
                shape.mRow = row;
                shape.mState = 0;
                shape.mX = GameConfig.CANDYINITX + column * GameConfig.CANDYSIZE;
                shape.mY = GameConfig.CANDYINITY + row * GameConfig.CANDYSIZE;
                shape.x = shape.mX;
                shape.y = shape.mY;
                shape.gotoAndStop(shape.mID);
                shape.HideBack();
                column++;
            }
            row++;
        }
    }

    public void SoundBtnHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 1, 0, 0);
        GameData.getInstance ().sound = !GameData.getInstance ().sound;
		SoundX.SetActive (!GameData.getInstance ().sound==true);
		SoundSelectHandle();
    }

    public void MenuHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 1, 0, 0);
        // The click sound plays even when the pause is refused during a fall, an open pause window
        // or time up.
        if (gamepause)
        {
            return;
        }
        gamepause = true;
        timer.stop();
        MenuButton.mouseEnabled = false;
        MenuButton.alpha = 0.5f;
        mouse_layer.mouseEnabled = false;
        PauseWinObject = (PauseWin)GameObject.Instantiate(PauseWin_link);
        addChild(PauseWinObject, false);
        PauseWinObject.init();
    }

    public void ClosePausedWinHandle(string Type)
    {
        if (PauseWinObject != null)
        {
            PauseWinObject.Dispose();
            PauseWinObject = null;
        }
        // Type is compared case-sensitively. "replay" saves the score and starts a new round, and
        // "resume" restores input and restarts the timer. Any other value disposes the timer,
        // removes the fall handler, saves the score and returns to the menu page.
        if (Type.Equals("replay"))
        {
            GameData.getInstance().saveHighSore(GameData.getInstance().scoreMode_Index, score,true);
            resetData();
            newGame();
        }
        else if (Type.Equals("resume"))
        {
            MenuButton.mouseEnabled = true;
            MenuButton.alpha = 1;
            mouse_layer.mouseEnabled = true;
            timer.start();
            gamepause = false;
        }
        else
        {
            timer.Dispose();
            mouse_layer.removeEventListener(Event.ENTER_FRAME, onEnterFrame_Fly);
            GameData.getInstance().saveHighSore(GameData.getInstance().scoreMode_Index, score, true);
            stage.BackToPage(GameConfig.MENU_INDEX, null);
        }
    }

    public void Clear()
    {
    }

    public void Dispose()
    {
        Clear();
        base.Dispose();
        UnityEngine.Object.Destroy(gameObject);
    }

    void OnDestroy()
    {
        // Dispose runs only while deleted is false, which covers destruction that did not start
        // from Dispose.
        if (!deleted)
            Dispose();
    }
}
