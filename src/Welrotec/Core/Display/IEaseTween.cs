/*
 * Contract for tweens that pick an easing function and apply it.
 */
namespace Welrotec.Core.Display
{

	public interface IEaseTween
	{
		void GetEasingFunction ();

		float ApplyEasing (float start, float end, float value);
	}
}
