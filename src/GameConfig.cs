using System;

public static class GameConfig
{
    // Sound ids, in SoundManage's order.
    public const int ButtonClip = 1, CancelClip = 2, ClickClip = 3, ClearClip = 4, GameoverClip = 5;

    // Candy kinds, the cell size in flash px and the first cell's centre.
    public const int CNADYTYPE = 5, CANDYSIZE = 74, CANDYINITX = 37, CANDYINITY = 37;

    // Page indexes in the Stage.
    public const int MENU_INDEX = 0, MAIN_INDEX = 1, HIGH_INDEX = 2, LOCK_INDEX = 3;
}

public static class Constant
{
    public const int PORTRAIR = 1;

    /// <summary>
    /// The image server: a setting, IMAGE_SERVICE_HOST, that by default points at this machine's
    /// stand-in (README).
    /// </summary>
    public static string ImageServiceHost = Environment.GetEnvironmentVariable("IMAGE_SERVICE_HOST") ?? "http://localhost:8765/";
    public const string image_Path = "images/";
}
