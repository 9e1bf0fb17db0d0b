// Stand-in for the CAD host's interop library (Prisarix.CadInterop): an object snap mode.
namespace Prisarix.CadInterop.Objects.Primitives
{
    public enum OsnapMode
    {
        End,
        Middle,
        Center,
        Node,
        Quadrant,
        Intersection,
        Insertion,
        Perpendicular,
        Tangent,
        Near
    }
}
