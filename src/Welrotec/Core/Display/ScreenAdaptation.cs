using UnityEngine;

namespace Welrotec.Core.Display
{
    /// <summary>
    /// The 480x800 flash stage scaled to fit the screen, and how many flash px the screen is wider
    /// and taller than the stage after that scaling.
    /// </summary>
    public static class ScreenAdaptation
    {
        public static float scale
        {
            get { return Mathf.Min((float)Screen.width / CoordinateSystem.Flash_Clip_width, (float)Screen.height / CoordinateSystem.Flash_Clip_height); }
        }

        public static float clip_flash_width { get { return Screen.width / scale - CoordinateSystem.Flash_Clip_width; } }
        public static float clip_flash_height { get { return Screen.height / scale - CoordinateSystem.Flash_Clip_height; } }
    }

    /// <summary>
    /// The stage in flash px and in Unity units, 100 px to a unit.
    /// </summary>
    public static class CoordinateSystem
    {
        public const int Flash_Clip_width = 480;
        public const int Flash_Clip_height = 800;
        public const float Unity_Clip_Width = Flash_Clip_width / 100f;
        public const float Unity_Clip_Height = Flash_Clip_height / 100f;
    }
}
