/*
 * Shows "+score" at offX, offY from this container, then moves it up 2 px a frame. After 30
 * frames, one second at 30 frames a second, it calls onComplete and disposes itself.
 */
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;

/// <summary>
/// The "+score" shown where a group was cleared: it rises for a second, then removes itself.
/// </summary>
public class PopScoreStyle : DisplayObjectContainer
{
    private const int Frames = 30;
    private int frame;
    private EventHandlerFunction complete;

    public void init(int score, float offX, float offY, EventHandlerFunction onComplete)
    {
        ImageText text = stage.GetInstantiateObject("Font") as ImageText;
        addChild(text, true);
        text.x = offX;
        text.y = offY;
        text.Init("font1", "+" + score, new Hashtable { { "offY", -14f }, { "fontWidth", 17f }, { "sortLayer", "win" }, { "sortId", 20 }, { "align", ImageText.alignCenter } });
        complete = onComplete;
        addEventListener(Event.ENTER_FRAME, Rise);
    }

    private void Rise()
    {
        y -= 2;
        // The 30th call reaches Frames, so the text has risen 60 px when it ends.
        if (++frame < Frames) return;
        if (complete != null) complete();
        Dispose();
    }
}
