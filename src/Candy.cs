/*
 * Candy tile that swaps its sprite by a 1-based type and toggles a shadow layer beneath it. init
 * must run first, because HideBack and ShowBack use the shadow object it creates.
 */
using System;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;
using UnityEngine;

public class Candy : DisplayObjectContainer
{
    public DisplayObject[] candys_link;       private DisplayObject candysObject;
    public DisplayObject candyBg_link;        private DisplayObject candyBgObject;
    
    [HideInInspector]
    public Candy mDown,mLeft,mRight,mUp;
    [HideInInspector]
    public int mID, mColumn, mRow, mState;
    [HideInInspector]
    public float mX, mY, mNewY;

    public void init()
    {
        //加阴影
        candyBgObject = (DisplayObject)UnityEngine.Object.Instantiate(candyBg_link);
        this.addChild(candyBgObject, true);
        candyBgObject.x = 0;
        candyBgObject.y = 0;
        // The shadow starts hidden until ShowBack is called.
        HideBack();
    }
    public void gotoAndStop(int Type)
    {
        //删除以前的层
        if (candysObject != null)
        {
            candysObject.Dispose();
            candysObject = null;
        }
        // Type is 1-based: Type 1 instantiates candys_link[0], so valid values run from 1 to
        // candys_link.Length.
        candysObject = (DisplayObject)UnityEngine.Object.Instantiate(candys_link[Type - 1]);
        this.addChild(candysObject, true);
        candysObject.x = 0;
        candysObject.y = 0;
    }
    public void HideBack()
    {
        candyBgObject.visible = false;
    }
    public void ShowBack()
    {
        candyBgObject.visible = true;
    }
}
