/*
 * Runs the high score page. The Stage's OnInit message fits the prefab's children to the screen,
 * labels them and shows the stored best for the current score mode. OnShow hooks the back button
 * once. When the Stage destroys the page to open another, OnDestroy runs Dispose.
 */
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;

/// <summary>
/// High score page: the best score of the current score mode and a button back to the menu.
/// </summary>
public class HighPage : PageInterface
{
    public DisplayObjectContainer HighTxt;
    public GameScoreScript ScoreNum;
    public SimpleButton BackButton;
    public DisplayObjectContainer BackTxt;

    public void OnInit(int PAGE_INDEX)
    {
        base.OnInit(PAGE_INDEX);
        // false leaves these prefab children where they stand, before addChildAdapte shifts them
        // for the screen.
        addChildAdapte(HighTxt, false);
        addChildAdapte(ScoreNum, false);
        addChildAdapte(BackButton, false);
        Label(HighTxt, "highscore");
        Label(BackTxt, "back");
        ScoreNum.init();
        ScoreNum.setNumber(GameData.getInstance().getHighScore(GameData.getInstance().scoreMode_Index));
    }

    private void Label(DisplayObjectContainer container, string text)
    {
        // A clone of the Font prefab, placed by its own x and y from the container's origin.
        ImageText imt = stage.GetInstantiateObject("Font") as ImageText;
        container.addChild(imt, true);
        imt.Init("font1", text, new Hashtable { { "offY", -14f }, { "fontWidth", 17f }, { "sortLayer", "GroundLayer" }, { "sortId", 3 }, { "align", ImageText.alignCenter } });
    }

    public void OnShow(Hashtable Para)
    {
        // init keeps the back listener from being added a second time.
        if (!init)
        {
            PageName = "HighPage";
            init = true;
            base.OnShow(Para);
            BackButton.addEventListener(MouseEvent.MOUSE_UP, BackHandle);
        }
    }

    public void BackHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 1f, 0f, 0f);
        stage.BackToPage(GameConfig.MENU_INDEX, null);
    }

    public void Dispose()
    {
        clearEvents();
        base.Dispose();
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        // Dispose sets deleted, so a page already disposed is not disposed again.
        if (!deleted)
            Dispose();
    }
}
