// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a point in drawing coordinates.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A point in the drawing's world coordinates.
    /// </summary>
    public readonly record struct CadPoint3D(double X, double Y, double Z)
    {
        /// <summary>
        /// The origin.
        /// </summary>
        public static readonly CadPoint3D Zero = new(0, 0, 0);
    }
}
