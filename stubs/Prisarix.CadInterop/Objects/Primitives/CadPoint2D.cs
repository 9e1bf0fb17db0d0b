// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a point in a drawing plane.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A point in drawing-plane coordinates.
    /// </summary>
    public readonly record struct CadPoint2D(double X, double Y);
}
