// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a vector in drawing coordinates.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A vector in the drawing's world coordinates.
    /// </summary>
    public readonly record struct CadVector3D(double X, double Y, double Z)
    {
        public static CadVector3D XAxis { get; } = new(1, 0, 0);

        public static CadVector3D YAxis { get; } = new(0, 1, 0);

        public static CadVector3D ZAxis { get; } = new(0, 0, 1);
    }
}
