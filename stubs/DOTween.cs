// Replacement for the two DOTween enums that the scripts set on the waypoint mover.
namespace DG.Tweening
{
    public enum PathMode { Ignore, Full3D }

    [System.Flags]
    public enum AxisConstraint { None = 0, X = 1, Y = 2, Z = 4 }
}

namespace DG.Tweening.Core.Easing
{
    /// <summary>Only so that the scripts' using of this namespace compiles.</summary>
    public static class Marker { }
}
