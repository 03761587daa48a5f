/*
 * Animates a horizontal time bar by resizing a rectangular mask every frame. The fraction it shows
 * eases toward the value last passed to ChangeTimer.
 */
using System;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;
using UnityEngine;

public class GameTimer : DisplayObject
{
    private float currPer = 1f;
    private float prevPer;
    public DisplayObject timebar;
    private const int maskWidth = 360;

    public void Init()
    {
        timebar.mask.type = SpriteMask.Type.Rectangle;
        timebar.mask.size2 = new Vector2(maskWidth, 28);
        timebar.mask.pivot = new Vector2(0, 0.5f);
        this.addEventListener(Welrotec.Core.Events.Event.ENTER_FRAME, this.update);
    }

    public void update()
    {
        // Each frame closes 10% of the gap. Going from 0 toward 1, the fraction runs 0.1, 0.19,
        // 0.271.
        prevPer = prevPer + (currPer - prevPer) * 0.1f;
        if (prevPer > 1)
        {
            prevPer = 1;
        }
        else if (prevPer < 0)
        {
            prevPer = 0;
        }
        // At fraction 0.5 the mask is 180 of 360 units wide.
        timebar.mask.size2 = new Vector2(maskWidth * prevPer, 28);
    }

    public void ChangeTimer(float per)
    {
        currPer = per;
    }
}
