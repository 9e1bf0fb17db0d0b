// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a viewport of a drawing database (the host's
// viewport table record), its camera read through the database's active viewport.
using Prisarix.CadInterop.Objects.Database;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A viewport's camera: it looks from <see cref="ViewDirection"/> at <see cref="Target"/>, turned by
    /// <see cref="ViewTwist"/> (radians) about the direction; the display rectangle is <see cref="Width"/> by
    /// <see cref="Height"/> around <see cref="CenterPoint"/>, in display coordinates.
    /// </summary>
    public interface IDbViewportTableRecord : ICadDbObject
    {
        CadVector3D ViewDirection { get; }

        double ViewTwist { get; }

        double Width { get; }

        double Height { get; }

        CadPoint2D CenterPoint { get; }

        CadPoint3D Target { get; }
    }

    /// <summary>
    /// A viewport kept in memory; a new one looks straight down (the top view) at the origin.
    /// </summary>
    public sealed class DbViewportTableRecord : CadDbObject, IDbViewportTableRecord
    {
        public CadVector3D ViewDirection { get; set; } = new(0, 0, 1);

        public double ViewTwist { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public CadPoint2D CenterPoint { get; set; }

        public CadPoint3D Target { get; set; }
    }

    /// <summary>
    /// The database's active viewport.
    /// </summary>
    public static class DbViewports
    {
        /// <summary>
        /// The id of the viewport the drawing is shown in; a null id while it has none.
        /// </summary>
        public static ObjectId ActiveViewportId(this CadDatabaseCookie database) => CadDatabase.Of(database.Id).ActiveViewportId;
    }
}
