/*
 * Gives a sprite an easing curve that tweens ask for through ApplyEasing. Setting easetype picks
 * EaseInBack or EaseOutBack at once. If easetype was never set, ApplyEasing picks the curve on
 * first use, so the default enum value gives easeOutBack.
 */
namespace Welrotec.Core.Display
{
    public class Sprite : DisplayObjectContainer, IEaseTween
    {
        public enum EaseType
        {
            easeOutBack, easeInBack
        }

        private EaseType _easetype;
        private EasingFunction easing;

        public EaseType easetype { get { return _easetype; } set { _easetype = value; GetEasingFunction(); } }

        public void GetEasingFunction()
        {
            easing = _easetype == EaseType.easeInBack ? (EasingFunction)EaseInBack : EaseOutBack;
        }

        public float ApplyEasing(float start, float end, float value)
        {
            if (easing == null) GetEasingFunction();
            return easing(start, end, value);
        }

        private const float Back = 1.70158f;

        private static float EaseInBack(float start, float end, float value)
        {
            return start + (end - start) * value * value * ((Back + 1) * value - Back);
        }

        private static float EaseOutBack(float start, float end, float value)
        {
            // Shifting value down by 1 makes the curve end on the target. At value 1 it is 0,
            // giving start + (end - start) * 1 = end. At value 0 it is -1, giving -1 + 1 = 0, so
            // the result is start. Values in between overshoot end before settling on it.
            value -= 1;
            return start + (end - start) * (value * value * ((Back + 1) * value + Back) + 1);
        }
    }
}
