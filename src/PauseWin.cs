/*
 * Pause window with resume, back-menu and play-again buttons. init builds the three bitmap-text
 * labels and then opens the window through the base Init. When the in-animation ends, WindowsIn
 * shows ads and wires up the buttons. Each button hides the window with its own type string, and
 * WindowsOut passes that string to MainPage.ClosePausedWinHandle.
 */
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;
using UnityEngine;
using System.Collections;

public class PauseWin : WindowsBase
{
    public SimpleButton Resume;
    public DisplayObjectContainer ResumeTxt;

    public SimpleButton Menu;
    public DisplayObjectContainer MenuTxt;

    public SimpleButton Replay;
    public DisplayObjectContainer ReplayTxt;

    private int _level = 1;

    public void init()
    {
        // Each label is a new ImageText attached to its text container and drawn with font1,
        // centred, on sorting layer win at order 3.
        ImageText temptext = stage.GetInstantiateObject("Font") as ImageText;
        this.ResumeTxt.addChild(temptext, true);
        Hashtable showPara = new Hashtable();
        showPara.Add("offY", -14f);
        showPara.Add("fontWidth", 17f);
        showPara.Add("sortLayer", "win");
        showPara.Add("sortId", 3);
        showPara.Add("align", ImageText.alignCenter);
        temptext.Init("font1", "resume", showPara);

        ImageText temptext1 = stage.GetInstantiateObject("Font") as ImageText;
        this.MenuTxt.addChild(temptext1, true);
        showPara = new Hashtable();
        showPara.Add("offY", -14f);
        showPara.Add("fontWidth", 17f);
        showPara.Add("sortLayer", "win");
        showPara.Add("sortId", 3);
        showPara.Add("align", ImageText.alignCenter);
        temptext1.Init("font1", "back menu", showPara);

        ImageText temptext2 = stage.GetInstantiateObject("Font") as ImageText;
        this.ReplayTxt.addChild(temptext2, true);
        showPara = new Hashtable();
        showPara.Add("offY", -14f);
        showPara.Add("fontWidth", 17f);
        showPara.Add("sortLayer", "win");
        showPara.Add("sortId", 3);
        showPara.Add("align", ImageText.alignCenter);
        temptext2.Init("font1", "play again", showPara);

        // The default Id 0 makes the base pick a random free id below 20 and play the
        // in-animation.
        Init();
    }

    protected void WindowsOut(string Type)
    {
        ((MainPage)this.root).ClosePausedWinHandle(Type);
    }

    protected void WindowsIn()
    {
        // Range(0, 10) yields 0 to 9, so only 8 or 9 pass: about a 2 in 10 chance of an
        // interstitial.
        if (UnityEngine.Random.Range(0, 10) > 7) GameData.getInstance().ShowInterstitial();
        stage.FlowAdsObject.ShowFlowAds(240, 100);

        // Listeners are added only after the in-animation, so the buttons do not react while the
        // window is still opening.
        Resume.addEventListener(MouseEvent.MOUSE_UP, this.ResumeHandle);
        Menu.addEventListener(MouseEvent.MOUSE_UP, this.MenuHandle);
        Replay.addEventListener(MouseEvent.MOUSE_UP, this.ReplayHandle);
    }

    public void ReplayHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 0.3f);
        HideWindow("replay");
    }

    public void ResumeHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 0.3f);
        HideWindow("resume");
    }

    public void MenuHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 0.3f);
        HideWindow("menu");
    }

    public void Dispose()
    {
        // Hide the flow ad shown in WindowsIn before the base releases the window id and destroys
        // the object.
        stage.FlowAdsObject.HideFlowAds();
        base.Dispose();
        UnityEngine.Object.Destroy(gameObject);
    }
}
