/*
 * Contract for objects exposing a parameterless Adapte method.
 */
namespace Welrotec.Core.Display
{
	public interface IAdapte
	{
		void Adapte ();
	}
}
