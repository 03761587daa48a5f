/*
 * Modal popup built from a list of poppara entries. Init stacks one layer per entry from top to
 * bottom, centres the stack on the popup and opens it. Button layers call DoButtonHandle with
 * their ButtonName, which hides the window. When the out-animation ends, WindowsOut hands that
 * name to root.PopUpCloseHandle. Dispose tears down every layer kept in ObjAry before the base
 * releases the window.
 */
using System;
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using UnityEngine;

public class Popup : WindowsBase
{
    public wintop                wintop_link;             public wintopMess            wintopMess_link;         public wincenterbutton       wincenterbutton_link;
    /// <summary>
    /// window_width 220 matches the layer width; Init shifts every layer left by half of it.
    /// </summary>
    public winButtomButton       winButtomButton_link;    public winImageload          winImageload_link;       private int                  window_width = 220;
    private int                  window_height;           private float                init_x;                  private float                init_y;
    //整个过程的变量
    private ArrayList            ObjAry;
    #region 初始化
    public void Init(ArrayList popAry)
    {
        #region 设置碰撞层的大小
        // The collider covers the whole clip area, not just the popup panel.
        gameObject.GetComponent<BoxCollider2D>().size = new Vector2(CoordinateSystem.Unity_Clip_Width, CoordinateSystem.Unity_Clip_Height);
        #endregion
        #region 创建小窗的各种层和滚动条,组成成一个小窗体,和动态生成底板并计算出底板的大小
        this.ObjAry = new ArrayList();
        // Each entry's type picks the layer: 0 title, 1 message, 2 centre button, 3 bottom button,
        // 4 loaded image. Any other value adds nothing and leaves init_y unchanged.
        for (int i = 0; i < popAry.Count; i++)
        {
            poppara Para = popAry[i] as poppara;
            if (Para.type == 0)
            {
                wintop newwintoplayer = (wintop)Instantiate(this.wintop_link);   //设置窗体层
                this.addChild(newwintoplayer, true);
                // init_y is the running stack height. Each layer sits at the current total and
                // then adds its own height field: title 42, message 40, centre button 35, bottom
                // button 40, image 80.
                newwintoplayer.y = this.init_y;
                this.init_y += newwintoplayer.height;
                Hashtable Para1 = new Hashtable();
                Para1.Add("title_id", Para.title_id);
                newwintoplayer.init(Para1);
                this.ObjAry.Add(newwintoplayer);
            }
            else if (Para.type == 1)
            {
                wintopMess newwintopMesslayer = (wintopMess)Instantiate(this.wintopMess_link); //设置窗体层
                this.addChild(newwintopMesslayer, true);
                newwintopMesslayer.y = this.init_y;
                this.init_y += newwintopMesslayer.height;
                Hashtable Para1 = new Hashtable();
                Para1.Add("title_id", Para.title_id);
                Para1.Add("ButtonName", Para.ButtonName);
                newwintopMesslayer.init(Para1);
                this.ObjAry.Add(newwintopMesslayer);
            }
            else if (Para.type == 2)
            {
                wincenterbutton newwincenterbuttonlayer = (wincenterbutton)Instantiate(this.wincenterbutton_link); //设置窗体层
                this.addChild(newwincenterbuttonlayer, true);
                newwincenterbuttonlayer.y = this.init_y;
                this.init_y += newwincenterbuttonlayer.height;
                Hashtable Para1 = new Hashtable();
                Para1.Add("title_id", Para.title_id);
                Para1.Add("ButtonName", Para.ButtonName);
                // Button layers get this popup so that their click can reach DoButtonHandle.
                newwincenterbuttonlayer.Popup_Root = this;
                newwincenterbuttonlayer.init(Para1);
                this.ObjAry.Add(newwincenterbuttonlayer);
            }
            else if (Para.type == 3)
            {
                winButtomButton newwinbutoomButtonlayer = (winButtomButton)Instantiate(this.winButtomButton_link); //设置窗体层
                this.addChild(newwinbutoomButtonlayer, true);
                newwinbutoomButtonlayer.y = this.init_y;
                this.init_y += newwinbutoomButtonlayer.height;
                Hashtable Para1 = new Hashtable();
                Para1.Add("title_id", Para.title_id);
                Para1.Add("ButtonName", Para.ButtonName);
                newwinbutoomButtonlayer.Popup_Root = this;
                newwinbutoomButtonlayer.init(Para1);
                this.ObjAry.Add(newwinbutoomButtonlayer);
            }
            else if (Para.type == 4)
            {
                winImageload newwinImageload = (winImageload)Instantiate(this.winImageload_link); //设置窗体层
                this.addChild(newwinImageload, true);
                // Unlike the other layers, the image layer also adds the parent's y.
                newwinImageload.y = parent.y + init_y;
                this.init_y += newwinImageload.height;
                Hashtable Para1 = new Hashtable();
                // The image layer reads no entry fields, so it gets an empty table.
                newwinImageload.init(Para1);
                this.ObjAry.Add(newwinImageload);
            }
        }
        // Recentre the stack. For a title, a centre button and a bottom button, init_y is 117, so
        // ceil(58.5) = 59 moves the layers from y 0, 42, 77 to -59, -17, 18.
        for (int i = 0; i < ObjAry.Count; i++)
        {
            DisplayObject temp = ObjAry[i] as DisplayObject;
            temp.x = temp.x - Mathf.Ceil(110);    //layer 的宽度和窗体的宽度是相同的
            temp.y = temp.y - Mathf.Ceil(init_y / 2);
        }
        #endregion
        ///设置缓动方式
        easetype = Welrotec.Core.Display.Sprite.EaseType.easeOutBack;
        // Id 0 takes a random free id below 20 and plays the in-animation.
        Init(0);
    }
    /// <summary>
    /// Called by button layers with their ButtonName, which becomes the close type later passed to
    /// PopUpCloseHandle.
    /// </summary>
    public void DoButtonHandle(string Name)
    {
        easetype = Welrotec.Core.Display.Sprite.EaseType.easeInBack;
        HideWindow(Name);
    }
    protected void WindowsOut(string Type)
    {
        root.PopUpCloseHandle(Type);
    }
   
    #endregion
    public void Dispose()
    {
        // Each layer is cast to its own class before Dispose, since each layer class declares its
        // own Dispose.
        for (int i = 0; i < ObjAry.Count; i++)
        {
            if (ObjAry[i] is wintop)
            {
                wintop temp = ObjAry[i] as wintop;
                temp.Dispose();
            }
            else if (ObjAry[i] is wintopMess)
            {
                wintopMess temp = ObjAry[i] as wintopMess;
                temp.Dispose();
            }
            else if (ObjAry[i] is wincenterbutton)
            {
                wincenterbutton temp = ObjAry[i] as wincenterbutton;
                temp.Dispose();
            }
            else if (ObjAry[i] is winButtomButton)
            {
                winButtomButton temp = ObjAry[i] as winButtomButton;
                temp.Dispose();
            }
            else if (ObjAry[i] is winImageload)
            {
                winImageload temp = ObjAry[i] as winImageload;
                temp.Dispose();
            }
        }
        ObjAry=null;
        base.Dispose();
        Destroy(gameObject);
    }
}
