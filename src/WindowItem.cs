/*
 * Layer classes that Popup stacks into a popup, plus poppara, the entry describing one layer.
 * Title, message and button layers each instantiate a prefab chosen by title_id and place it
 * inside themselves. Button layers report clicks to their Popup_Root through DoButtonHandle, and
 * the image layer fetches a picture over HTTP and applies it as a texture. Each height field is
 * what Popup adds to its running stack height.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Events;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;

public class poppara
{
    /// <summary>
    /// Layer kind read by Popup.Init, from 0 to 4.
    /// </summary>
    public int type;
    /// <summary>
    /// Index into the chosen layer's title or message prefab array.
    /// </summary>
    public int title_id;
    /// <summary>
    /// Passed to Popup.DoButtonHandle when a button layer is clicked.
    /// </summary>
    public string ButtonName;
    public string imageurl;
}


/// <summary>
/// 弹忿层，按钮层.由按钮和文本等简单图层组成
/// </summary>
public class winButtomButton : DisplayObject
{
    [HideInInspector]
    public Popup Popup_Root;       private string ButtonName;
    public GameObject[] title;     public SimpleButton ButtonBG;           [HideInInspector]
    public int height = 40;
    public void init(Hashtable para)
    {
        ButtonName = (string)para["ButtonName"];
        int tt = (int)para["title_id"];
        // title_id must be a valid index into title.
        GameObject go = (GameObject)Instantiate(title[tt]);
        //生成消息
        go.transform.parent = transform;
        // Setting the parent keeps the world position, so the prefab is then placed in world
        // space: 1.1 right of the layer and 40/200 = 0.2 down.
        go.transform.position = new Vector3(transform.position.x+1.1f, transform.position.y-height/200f,transform.position.z);
        //加按钮事件
        ButtonBG.addEventListener(MouseEvent.MOUSE_UP, this.ButtonHandle);
    }
    private void ButtonHandle()
    {
        Popup_Root.DoButtonHandle(ButtonName);
    }
    public void Dispose()
    {
        Popup_Root = null;
        UnityEngine.Object.Destroy(gameObject);
    }
}
/// <summary>
///弹忿层，图片加载层
/// </summary>
public class winImageload : DisplayObject
{

    [HideInInspector]
    public Popup Popup_Root; private UHttp Http; public GameObject Images; [HideInInspector]public int height = 80;
    public void init(Hashtable para)
    {
        #region 抓取图片
        // The loader is added to the stage object and then parented under this layer.
        Http = stage.GetObject().gameObject.AddComponent<UHttp>();
        Http.transform.parent = transform;
        Http.addEventListener(UHttp.EVENT_HTTP_LOCDCOMPLTE, this.loadCompletedHandle);
        Http.addEventListener(UHttp.EVENT_HTTP_ERROR, this.loadErrorHandle);
        // Requests the image named tujian_icon with a .png suffix from the image host and path.
        Http.Read(GameData.getInstance().tujian_icon + ".png", UHttp.image, true, false, Constant.ImageServiceHost + Constant.image_Path);
        #endregion
    }
    public void loadCompletedHandle()
    {
        // The sorting layer and order are set on the renderer before the downloaded texture is
        // assigned to its material.
        Images.GetComponent<Renderer>().sortingLayerName = "winAd";
        Images.GetComponent<Renderer>().sortingOrder = 1;
        Images.GetComponent<Renderer>().material.mainTexture = Http.GetTexture();
    }

    public void loadErrorHandle()
    {
       
    }

    public void Dispose()
    {
        Http.Dispose();
        Http = null;
        Popup_Root = null;
        UnityEngine.Object.Destroy(gameObject);
    }
}
/// <summary>
/// 正常字体的按钮
/// </summary>
public class wincenterbutton : DisplayObject
{
    [HideInInspector]
    public Popup Popup_Root;            public GameObject[] title;       public SimpleButton ButtonBG;           private string ButtonName; [HideInInspector]
    public int height = 35;
    public void init(Hashtable para)
    {
        ButtonName = (string)para["ButtonName"];
        int tt = (int)para["title_id"];
        GameObject go = (GameObject)Instantiate(title[tt]);
        //生成消息
        go.transform.parent = transform;
        // The prefab sits 1.1 right of the layer and 35/200 = 0.175 down.
        go.transform.position = new Vector3(transform.position.x + 1.1f, transform.position.y - height / 200f,transform.position.z);
        ButtonBG.addEventListener(MouseEvent.MOUSE_UP, this.ButtonHandle);
    }

    private void ButtonHandle()
    {
        Popup_Root.DoButtonHandle(ButtonName);
    }
    public void Dispose()
    {
        Popup_Root = null;
        UnityEngine.Object.Destroy(gameObject);
    }
}
/// <summary>
/// 弹忿层的标题，可以自动生成
/// </summary>
public class wintop : DisplayObject
{
     public GameObject[]        title;      [HideInInspector]public int height = 42;
    public void init(Hashtable para)
    {
        int tt = (int)para["title_id"];
        GameObject go = (GameObject)Instantiate(title[tt]);
        //生成消息
        go.transform.parent = transform;
        // Integer division runs first: 42/3 = 14, then 14/200 × 4 gives 0.28 down.
        go.transform.position = new Vector3(transform.position.x + 1.1f, transform.position.y - height / 3 / 200f * 4, transform.position.z);
    }
    public void Dispose()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
}
/// <summary>
/// 弹忿层的标题，可以自动生成
/// </summary>
public class wintopMess : DisplayObject
{
    public GameObject[] message; [HideInInspector]public int height = 40;
    public void init(Hashtable para)
    {
        int tt = (int)para["title_id"];
        GameObject go = (GameObject)Instantiate(message[tt]);
        //生成消息
        go.transform.parent = transform;
        // 40/3 truncates to 13, so the offset is 13/200 × 4 = 0.26 down.
        go.transform.position = new Vector3(transform.position.x + 1.1f, transform.position.y - height / 3 / 200f * 4, transform.position.z);
    }
    public void Dispose()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
}
