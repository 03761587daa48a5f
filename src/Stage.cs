using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;

/// <summary>
/// The root of the display list. It opens the pages and hands out fresh objects and clones of the
/// scene's prefabs.
/// </summary>
public class Stage : DisplayObjectContainer
{
    public static Stage instance;

    /// <summary>
    /// Page prefabs by GameConfig's page indexes.
    /// </summary>
    public PageInterface[] pages;
    /// <summary>
    /// Prefabs that GetInstantiateObject clones by name.
    /// </summary>
    public DisplayObject[] prefabs;
    public FlowAds FlowAdsObject;
    public int StartPage = GameConfig.MENU_INDEX;
    private PageInterface page;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        GoToPage(StartPage);
    }

    public GameObject GetObject()
    {
        return new GameObject("Object");
    }

    public DisplayObject GetInstantiateObject(string name)
    {
        foreach (DisplayObject prefab in prefabs)
            if (prefab.name == name) return (DisplayObject)Instantiate(prefab);
        return null;
    }

    public void GoToPage(int index)
    {
        BackToPage(index, null);
    }

    /// <summary>
    /// Destroys the current page and opens a fresh one: OnInit(index), then OnShow(para), reached
    /// by message so that the page's own methods run.
    /// </summary>
    public void BackToPage(int index, Hashtable para)
    {
        if (page != null) Destroy(page.gameObject);
        page = (PageInterface)Instantiate(pages[index]);
        addChild(page, true);
        page.gameObject.SendMessage("OnInit", index);
        page.gameObject.SendMessage("OnShow", para);
    }
}
