/*
 * Base class for animated windows. Init assigns the window an id, shifts it in portrait mode and
 * usually plays the in-animation. When a tween finishes, iTween calls WindowsIn or WindowsOut by
 * name on the game object, and subclasses declare those methods to react. Ids below 20 come from a
 * shared static list and are handed back on Dispose; fixed ids of 20 and above are tracked in
 * _winpool, which GetWinNum and ContainWindow read.
 */
using System;
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;
using UnityEngine;

public class WindowsBase : AdapteInterface
{
    private int _win_id;         
    /// <summary>
    /// Only the out type is initialised here; the in type defaults to the first member,
    /// ScaleFrom_SmallToBig.
    /// </summary>
    AnimType _win_inanimtype, _win_outanimtype = AnimType.ScaleFrom_BigToSmall;
    float _win_intimes = 0.4f, _win_outtimes = 0.4f;
    /// <summary>
    /// Likewise, the in delay is 0 and the out delay is 0.1 seconds.
    /// </summary>
    float _win_indelays, _win_outdelays = 0.1f;
    Welrotec.Core.Display.Sprite.EaseType _easeintype = Welrotec.Core.Display.Sprite.EaseType.easeOutBack, _easeouttype = Welrotec.Core.Display.Sprite.EaseType.easeInBack;
    RegistrationPoint _registrationpoint = RegistrationPoint.center;

    public enum AnimType
    {
        ScaleFrom_SmallToBig,    ScaleFrom_BigToSmall,   MoveFrom_RightToLeft,     MoveTo_LeftToRight,
        MoveTo_RightToLeft,      MoveFrom_TopToButtom,   MoveTo_ButtomToTop,       FadeToZeroAndScaleToBiger
    }
    public enum RegistrationPoint
    {
        left, center
    }
    /// <summary>
    /// Free ids shared by every window. Init removes one at random and Dispose puts it back.
    /// </summary>
    public static ArrayList _win_ids = new ArrayList(new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19 });
    /// <summary>
    /// Holds only ids of 20 and above, so windows opened with a random id are not counted here.
    /// </summary>
    public static ArrayList _winpool = new ArrayList();
    #region 参数
    public RegistrationPoint registrationpoint { set { _registrationpoint = value; } }

    /// <summary>
    /// Setting either ease also calls GetEasingFunction.
    /// </summary>
    public Welrotec.Core.Display.Sprite.EaseType easeintype { get { return _easeintype; } set { _easeintype = value; GetEasingFunction(); } }
    public Welrotec.Core.Display.Sprite.EaseType easeouttype { get { return _easeouttype; } set { _easeouttype = value; GetEasingFunction(); } }

    /// <summary>
    /// Gets the current window count.
    /// </summary>
    /// <returns>The current window count.</returns>
    public static int GetWinNum()
    {
        return _winpool.Count;
    }

    /// <summary>  检查是否存在窗口序列中
    /// 检查是否存在窗口序列中.
    /// </summary>
    /// <returns><c>true</c>, if window was containsed, <c>false</c> otherwise.</returns>
    /// <param name="wid">Window Id.</param>
	public static bool ContainWindow(int wid)
    {
        // Boxed ints compare by value, so Contains matches an id that Init added.
        if (_winpool.Contains(wid))
        {
            return true;
        }
        return false;
    }

    public int WinId { get { return _win_id; } }
    public AnimType WinInAnimType { set { _win_inanimtype = value; } }
    public AnimType WinOutAnimType { set { _win_outanimtype = value; } }
    public float WinInTimes { set { _win_intimes = value; } }
    public float WinInDelays { set { _win_indelays = value; } }
    public float WinOutTimes { set { _win_outtimes = value; } }
    public float WinOutDelays { set { _win_outdelays = value; } }
    #endregion
    #region 打开窗口 Win_In 关闭窗口WIn_Out 删除窗口 Dispose
    /// <summary>
    /// Any Id below 20, including the default 0, is replaced by a random free id, which requires
    /// _win_ids to be non-empty. Ids of 20 and above, such as Tip's 25, are used as given.
    /// </summary>
    public void Init(int Id = 0, Hashtable HasPara = null)
    {
        if (Id < 20)
        {
            int cur = UnityEngine.Random.Range(0, _win_ids.Count);
            _win_id = (int)_win_ids[cur];
            _win_ids.RemoveAt(cur);
        }
        else
        {
            _winpool.Add(_win_id = Id);
        }
        if (GameData.getInstance().ScreenMode == Constant.PORTRAIR)
        {
            // In portrait mode the window moves up by clip_flash_height before it animates.
            y -= ScreenAdaptation.clip_flash_height;
        }
        bool Show = true;
        string ShowPara = string.Empty;
        // HasPara may set Show and ShowPara. Show false skips ShowWindow, so WindowsIn never
        // fires; ShowPara is the string handed to WindowsIn.
        if (HasPara != null)
        {
            if (HasPara.ContainsKey("Show")) Show = (bool)HasPara["Show"];
            if (HasPara.ContainsKey("ShowPara")) ShowPara = (string)HasPara["ShowPara"];
        }
        if (Show) ShowWindow(ShowPara);
    }

    public void ShowWindow(string Para)
    {
        // Only three in-types animate; any other type falls through to an immediate WindowsIn.
        if (_win_inanimtype == AnimType.ScaleFrom_SmallToBig)
        {
            iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "easeType", easeintype.ToString(), "time", _win_intimes, "delay", _win_indelays, "oncompleteparams", Para, "oncompletetarget", gameObject, "oncomplete", "WindowsIn"));
        }
        else if (_win_inanimtype == AnimType.MoveFrom_RightToLeft)
        {
            // With centre registration the window starts 1.5 clip widths to the right, with left
            // registration one width, and it moves back to its set x.
            uTween.MoveFrom(this, iTween.Hash("x", (_registrationpoint == RegistrationPoint.center) ? (CoordinateSystem.Flash_Clip_width * 3 / 2) : (CoordinateSystem.Flash_Clip_width), "easeType", easeintype.ToString(), "time", _win_intimes, "delay", _win_indelays, "oncompleteparams", Para, "oncomplete", "WindowsIn", "oncompletetarget", gameObject));
        }
        else if (_win_inanimtype == AnimType.MoveFrom_TopToButtom)
        {
            // The window starts at y = -clip height and moves back to its set y.
            uTween.MoveFrom(this, iTween.Hash("y", -CoordinateSystem.Flash_Clip_height, "easeType", easeintype.ToString(), "time", _win_intimes, "delay", _win_indelays, "oncompleteparams", Para, "oncomplete", "WindowsIn", "oncompletetarget", gameObject));
        }
        else
        {
            print("animation in type not defined"); WindowsIn(Para);
        }
    }
    protected void WindowsIn(string para)
    {

    }

    public void HideWindow(string Type)
    {
        // Null becomes empty so the tween's completion parameter is a string.
        if (Type == null) Type = string.Empty;
        if (_win_outanimtype == AnimType.ScaleFrom_BigToSmall)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "easeType", easeouttype.ToString(), "time", _win_outtimes, "delay", _win_outdelays, "oncompleteparams", Type, "oncompletetarget", gameObject, "oncomplete", "WindowsOut"));
        }
        else if (_win_outanimtype == AnimType.MoveTo_LeftToRight)
        {
            // Slides out to the same x that the right-to-left in-animation starts from.
            uTween.MoveTo(this, uTween.Hash("x", (_registrationpoint == RegistrationPoint.center) ? (CoordinateSystem.Flash_Clip_width * 3 / 2) : (CoordinateSystem.Flash_Clip_width), "easeType", easeouttype.ToString(), "time", _win_outtimes, "delay", _win_outdelays, "oncomplete", "WindowsOut", "oncompletetarget", gameObject, "oncompleteparams", Type));
        }
        else if (_win_outanimtype == AnimType.MoveTo_RightToLeft)
        {
            // Mirror of the case above, toward negative x.
            uTween.MoveTo(this, uTween.Hash("x", (_registrationpoint == RegistrationPoint.center) ? (-CoordinateSystem.Flash_Clip_width * 3 / 2) : (-CoordinateSystem.Flash_Clip_width), "easeType", easeouttype.ToString(), "time", _win_outtimes, "delay", _win_outdelays, "oncomplete", "WindowsOut", "oncompletetarget", gameObject, "oncompleteparams", Type));
        }
        else if (_win_outanimtype == AnimType.FadeToZeroAndScaleToBiger)
        {
            // The fade ends 0.05 seconds before the scale. With the defaults it takes 0.35 s
            // against 0.4 s, so the window is fully transparent when WindowsOut fires.
            iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "easeType", easeouttype.ToString(), "time", _win_outtimes - 0.05f, "delay", _win_outdelays));
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(2, 2, 2), "easeType", easeouttype.ToString(), "time", _win_outtimes, "delay", _win_outdelays, "oncompleteparams", Type, "oncompletetarget", gameObject, "oncomplete", "WindowsOut"));
        }
        else if (_win_outanimtype == AnimType.MoveTo_ButtomToTop)
        {
            uTween.MoveTo(this, uTween.Hash("y", -CoordinateSystem.Flash_Clip_height, "easeType", easeouttype.ToString(), "time", _win_outtimes, "delay", _win_outdelays, "oncomplete", "WindowsOut", "oncompletetarget", gameObject, "oncompleteparams", Type));

        }
        else
        {
            print("animation in type not defined"); WindowsOut(Type);
        }
    }
    protected void WindowsOut(string Type)
    {

    }

    public void Dispose()
    {
        #region
        // A pooled id is returned only once; the Contains check stops repeated Dispose calls from
        // adding duplicates.
        if (_win_id < 20 && !_win_ids.Contains(_win_id))
        {
            _win_ids.Add(_win_id);
        }
        // Remove does nothing if the id was never in the pool.
        _winpool.Remove(_win_id);
        #endregion
        base.Dispose();
        UnityEngine.Object.Destroy(gameObject);
    }

    private void OnDestroy()
    {
        // Destruction without Dispose still releases the id through this path.
        if (!this.deleted)
            Dispose();
    }
    #endregion
}
