/*
 * Sets up a page with three buttons and bitmap-font labels: a centred message inside a background
 * container, and captions laid over the download and more-games buttons. OnInit does all of the
 * layout and shifts the buttons and the container by ScreenAdaptation offsets. OnShow then wires
 * the mouse-up handlers, guarded by init. The download and more handlers play the button sound and
 * hand over to the GameData singleton. Dispose clears listeners before destroying the GameObject,
 * and OnDestroy falls back to Dispose while deleted is still false.
 */
using System;
using System.Collections;
using UnityEngine;

using Welrotec.Core;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Events;
using Welrotec.Core.Particle;
using Welrotec.Core.Utils;

public class LockPage:PageInterface
{
    public TweenButton FeedBackBtn;
    public SimpleButton DownButtom;
    public SimpleButton MoreButtom;

    public LockPage()
    {

    }

    public void OnInit(int PAGE_INDEX)
	{
		base.OnInit (PAGE_INDEX);
        addChildAdapte(FeedBackBtn);
        addChildAdapte(DownButtom);
        addChildAdapte(MoreButtom);
        // Moves the download and more buttons up by half of clip_flash_height, and the more button
        // right by the full clip_flash_width. The captions below copy these shifted positions, so
        // the offsets must be applied first.
        DownButtom.y -= ScreenAdaptation.clip_flash_height / 2;
        MoreButtom.y -= ScreenAdaptation.clip_flash_height / 2;
        MoreButtom.x += ScreenAdaptation.clip_flash_width;

        //bg
        DisplayObjectContainer mBG = stage.GetObject().gameObject.AddComponent<DisplayObjectContainer>();
        addChildAdapte(mBG);
        mBG.x = 240;
        mBG.y = 220;
        mBG.x -= ScreenAdaptation.clip_flash_width;
        // Down
        ImageText link1 = stage.GetInstantiateObject("Font") as ImageText;
        mBG.addChild(link1);
        // Options read by ImageText.Init. The message gets sortId 1 on the "win" layer and a 360
        // by 36 row. The captions use sortId 2 and a scale instead of a row size.
        Hashtable para = new Hashtable();
        para.Add("offY", -20.0f);
        para.Add("fontWidth", 17.0f);
        para.Add("sortLayer", "win");
        para.Add("sortId", 1);
        para.Add("rowWidth", 360.0f);
        para.Add("rowHeight", 36.0f);
        para.Add("align", ImageText.alignCenter);
        string obj = "please download from google play!!";
        link1.Init("font1", obj, para);

        // Down
        ImageText link2 = stage.GetInstantiateObject("Font") as ImageText;
        addChild(link2);
        para = new Hashtable();
        para.Add("offY", -15.0f);
        para.Add("fontWidth", 17.0f);
        para.Add("sortLayer", "win");
        para.Add("sortId", 2);
        para.Add("scale", 1.0f);
        para.Add("align", ImageText.alignCenter);
        link2.Init("font1", "download",para);
        link2.x = DownButtom.x;
        link2.y = DownButtom.y;

        ImageText link4 = stage.GetInstantiateObject("Font") as ImageText;
        addChild(link4);
        para = new Hashtable();
        para.Add("offY", -15.0f);
        para.Add("fontWidth", 17.0f);
        para.Add("sortLayer", "win");
        para.Add("sortId", 2);
        para.Add("scale", 1.0f);
        para.Add("align", ImageText.alignCenter);
        link4.Init("font1", "more game", para);
        link4.x = MoreButtom.x;
        link4.y = MoreButtom.y;
	}

	public void OnShow(Hashtable Para)
	{
		// The init flag lets base.OnShow and listener registration run on the first call only, so
		// a repeated call adds no second set of handlers.
		if (!init)
		{
			PageName = "MenuPage";
			init = true;
			
			base.OnShow (Para);		
			FeedBackBtn.addEventListener(MouseEvent.MOUSE_UP, FeedBackHandle);
			MoreButtom.addEventListener(MouseEvent.MOUSE_UP, MoreHandle);
			DownButtom.addEventListener (MouseEvent.MOUSE_UP, DownHandle);
		}
	}

	public void feedbackhandle()
	{
		Sound.PlaySound (GameConfig.ButtonClip, 1, 0, 0);

	}
	public void MoreHandle()
	{
		Sound.PlaySound (GameConfig.ButtonClip, 1, 0, 0);
        GameData.getInstance().ShowMoreGame();
	}
	public void DownHandle()
	{
		Sound.PlaySound (GameConfig.ButtonClip, 1, 0, 0);
		GameData.getInstance ().OpenWebUrl(GameData.getInstance().packId);
	}

	public void Dispose()
	{
		clearEvents();
		base.Dispose ();
		UnityEngine.Object.Destroy(gameObject);
	}

   
	void OnDestroy()
	{
		if (!deleted)
			Dispose ();
	}
}
