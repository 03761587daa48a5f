using Welrotec.Core.Display;

namespace Welrotec.Core.Particle
{
    /// <summary>
    /// A particle effect; the game holds a link to one but never plays it.
    /// </summary>
    public class FireCracker : DisplayObjectContainer
    {
    }
}
