using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Events;

/// <summary>
/// A number display: setNumber shows a number at once, TweenToNumber counts up to a gain, addNum a
/// frame.
/// </summary>
public class GameScoreScript : DisplayObjectContainer
{
    public int number;
    private int target;
    private int addNum = 1;

    public void init()
    {
        addEventListener(Event.ENTER_FRAME, Count);
    }

    public void setNumber(int value)
    {
        number = target = value;
    }

    /// <summary>
    /// Starts over at value: any count under way ends, and the step is back to 1.
    /// </summary>
    public void ReInit(int value)
    {
        setNumber(value);
        addNum = 1;
    }

    public void TweenToNumber(int gain, Hashtable para)
    {
        target += gain;
        if (para != null && para.ContainsKey("addNum")) addNum = (int)para["addNum"];
    }

    private void Count()
    {
        if (number < target) number = Mathf.Min(target, number + addNum);
    }
}
