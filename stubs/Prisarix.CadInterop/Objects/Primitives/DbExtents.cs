// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the extents of database objects.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// An axis-aligned box given by its greatest and least corners.
    /// </summary>
    public sealed record DbExtents(CadPoint3D Max, CadPoint3D Min)
    {
        /// <summary>
        /// The extents of a point at the origin.
        /// </summary>
        public static DbExtents Zero { get; } = new(CadPoint3D.Zero, CadPoint3D.Zero);
    }
}
