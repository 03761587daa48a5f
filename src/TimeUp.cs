using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;

/// <summary>
/// The window at the end of a round, with a "play again" button; its close starts a new round.
/// </summary>
public class TimeUp : WindowsBase
{
    public SimpleButton Replay;
    public DisplayObjectContainer ReplayTxt;

    public void init()
    {
        ImageText temptext = stage.GetInstantiateObject("Font") as ImageText;
        ReplayTxt.addChild(temptext, true);
        temptext.Init("font1", "play again", new Hashtable { { "offY", -14f }, { "fontWidth", 17f }, { "sortLayer", "win" }, { "sortId", 3 }, { "align", ImageText.alignCenter } });
        Init();
    }

    protected void WindowsIn()
    {
        // As in PauseWin, the button answers only once the window is open.
        Replay.addEventListener(MouseEvent.MOUSE_UP, ReplayHandle);
    }

    public void ReplayHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 0.3f);
        HideWindow("replay");
    }

    protected void WindowsOut(string Type)
    {
        ((MainPage)root).closeTimeUpHandle(Type);
    }
}
