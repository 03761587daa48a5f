/*
 * Short-lived tip bubble. Init lays out a text label over a three-part background sized to the
 * text, then opens the window under the fixed id 25. When the in-animation ends a timer starts,
 * and its completion hides the window; the close step then disposes the timer and the object.
 */
using System;
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Utils;
using UnityEngine;

namespace Welrotec.Core.Window
{
    public class Tip : WindowsBase
    {
        public const int WindowId = 25;

        public DisplayObject leftObj, centerObj, rightObj;
        public DisplayObjectContainer Text;

        private Timer DimissTime;

        private float center_width = 10f; //前景图中间的宽度.默认10像素
        private float left_width = 25;
        private float right_width = 25;

        public Tip() { }

        public void Init(string fontName, string txtstr, Hashtable Para)
        {
            addChild(Text, false);
            addChild(leftObj, false);
            addChild(centerObj, false);
            addChild(rightObj, false);
            leftObj.alpha = rightObj.alpha = centerObj.alpha = 0.8f;  //设置的颜色值
            // The timer is created once per tip and kept until Dispose nulls it.
            if (DimissTime == null)
            {
                DimissTime = stage.GetObject().gameObject.AddComponent<Timer>();
                addChild(DimissTime, true);
                DimissTime.init(2, 1.3f);
            }

            ImageText temptext = stage.GetInstantiateObject("Font") as ImageText;
            this.Text.addChild(temptext, true);
            temptext.Init(fontName, txtstr, Para);
            float width = temptext.FontWidth;
            // The centre piece is 10 units wide, so text 120 wide gives scaleX 12. Each end piece
            // then moves outward by 60 + 12.5 = 72.5, placing it just outside the stretched
            // centre.
            centerObj.scaleX = width / center_width;
            leftObj.x = leftObj.x - width / 2 - left_width / 2;
            rightObj.x = rightObj.x + width / 2 + right_width / 2;
            // Id 25 is above 19, so it is added to _winpool, and ContainWindow(25) is true while
            // the tip exists.
            Init(WindowId);
        }

        protected void WindowsIn()
        {
            DimissTime.addEventListener(TimerEvent.TIMER_COMPLETE, WaitDissComplete);
            DimissTime.start();
        }

        public void WaitDissComplete()
        {
            // The listener is removed before hiding so that the completion handler runs once.
            DimissTime.removeEventListener(TimerEvent.TIMER_COMPLETE, WaitDissComplete);
            HideWindow("test");
        }

        protected void WindowsOut(string Type)
        {
            Dispose();
        }

        public void Dispose()
        {
            DimissTime.Dispose();
            DimissTime = null;
            base.Dispose();
            UnityEngine.Object.Destroy(gameObject);
        }

        private void OnDestroy()
        {
            // Covers destruction without an earlier Dispose, so the timer is still disposed.
            if (!this.deleted)
                Dispose();
        }
    }
}
