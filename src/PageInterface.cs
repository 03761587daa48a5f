using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Window;

/// <summary>
/// Base of the pages. The Stage opens a page with OnInit, then OnShow; the pages' own OnInit,
/// OnShow and Dispose hide these and call them.
/// </summary>
public class PageInterface : Sprite
{
    protected bool init;
    public string PageName;
    [HideInInspector]
    public int PageIndex;
    [HideInInspector]
    public Hashtable ShowPara;
    private Tip tip;
    private Popup popup;

    public void OnInit(int PAGE_INDEX)
    {
        PageIndex = PAGE_INDEX;
    }

    public void OnShow(Hashtable Para)
    {
        ShowPara = Para;
    }

    /// <summary>
    /// Adds a child and fits it to the screen: an IAdapte child adapts itself, any other is moved
    /// right by half the extra width, so the layout stays centred.
    /// </summary>
    public void addChildAdapte(DisplayObject child, bool keepLocal = true)
    {
        addChild(child, keepLocal);
        if (child is IAdapte) ((IAdapte)child).Adapte();
        else child.x += ScreenAdaptation.clip_flash_width / 2;
    }

    /// <summary>
    /// Shows a notice that closes itself; a newer one replaces one still shown.
    /// </summary>
    public void ShowTip(string fontName, string txtstr, Hashtable Para)
    {
        if (tip != null && !tip.deleted) tip.Dispose();
        tip = stage.GetInstantiateObject("Tip") as Tip;
        addChild(tip, true);
        tip.Init(fontName, txtstr, Para);
    }

    /// <summary>
    /// Writes out the sound flag that a sound button has just changed.
    /// </summary>
    public void SoundSelectHandle()
    {
        PlayerPrefs.Save();
    }

    public void FeedBackHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 1, 0, 0);
        Application.OpenURL("mailto:feedback@welrotec.com?subject=" + GameData.getInstance().packId);
    }

    /// <summary>
    /// The popup asking for a rating. playSound is for a button that opens it.
    /// </summary>
    public void ShowPopUpRate(bool playSound)
    {
        ShowPopUp(playSound, Row(0, 0, null), Row(1, 0, null), Row(2, 0, "rate"), Row(3, 0, "close"));
    }

    /// <summary>
    /// The popup of the recommended game, with its icon from the image server.
    /// </summary>
    public void showTuijianApp(bool playSound)
    {
        ShowPopUp(playSound, Row(0, 1, null), Row(4, 0, null), Row(2, 1, "download"), Row(3, 0, "close"));
    }

    private void ShowPopUp(bool playSound, params poppara[] rows)
    {
        if (playSound) Sound.PlaySound(GameConfig.ButtonClip, 1, 0, 0);
        popup = stage.GetInstantiateObject("Popup") as Popup;
        addChild(popup, true);
        popup.Init(new ArrayList(rows));
    }

    private static poppara Row(int type, int title_id, string ButtonName)
    {
        return new poppara { type = type, title_id = title_id, ButtonName = ButtonName };
    }

    /// <summary>
    /// The popup has closed on a button: "rate" and "download" open their store pages.
    /// </summary>
    public void PopUpCloseHandle(string type)
    {
        if (type == "rate") GameData.getInstance().OpenWebUrl(GameData.getInstance().packId);
        else if (type == "download") GameData.getInstance().OpenWebUrl(GameData.getInstance().tujian_icon);
        popup.Dispose();
        popup = null;
    }
}
