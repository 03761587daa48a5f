using Welrotec.Core.Display;

/// <summary>
/// A sprite that adapts to the screen: Adapte centres it in the room the screen has beyond the
/// 480x800 stage.
/// </summary>
public class AdapteInterface : Sprite, IAdapte
{
    public void Adapte()
    {
        x += ScreenAdaptation.clip_flash_width / 2;
        y += ScreenAdaptation.clip_flash_height / 2;
    }
}
