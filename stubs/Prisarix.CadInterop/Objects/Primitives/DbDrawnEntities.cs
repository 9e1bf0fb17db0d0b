// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's plain drawn entities (line, arc, circle,
// polylines, block reference, sub-d mesh, multi-line text, proxy) and the new entries they are made in.
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.MText;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>A straight segment.</summary>
    public interface IDbLine : ICadDbEntity
    {
        CadPoint3D StartPoint { get; }

        CadPoint3D EndPoint { get; }
    }

    /// <summary>A full circle.</summary>
    public interface IDbCircle : ICadDbEntity
    {
        CadPoint3D Center { get; }

        CadVector3D Normal { get; }

        double Radius { get; }
    }

    /// <summary>A circular arc from the start to the end angle (radians) about the normal.</summary>
    public interface IDbArc : IDbCircle
    {
        double StartAngle { get; }

        double EndAngle { get; }
    }

    /// <summary>A 3D polyline: its vertices, in the order they were appended.</summary>
    public interface IDb3DPolyline : ICadDbEntity
    {
        IReadOnlyList<CadPoint3D> Vertices { get; }
    }

    /// <summary>A vertex of a 3D polyline.</summary>
    public interface IDb3DPolylineVertex : ICadDbEntity
    {
        CadPoint3D Position { get; }
    }

    /// <summary>A 2D polyline in the plane of its normal at its elevation.</summary>
    public interface IDbPolyline : ICadDbEntity
    {
        CadVector3D Normal { get; set; }

        double Elevation { get; set; }

        IReadOnlyList<CadPoint2D> Vertices { get; }

        /// <summary>Puts the vertex at the index, moving the later ones on.</summary>
        void AddVertexAt(int index, CadPoint2D vertex);
    }

    /// <summary>An insertion of a block, with the block's transform and an optional clip (spatial filter).</summary>
    public interface IDbBlockReference : ICadDbEntity
    {
        ObjectId BlockTableRecord { get; }

        CadMatrix3D BlockTransform { get; }

        SpatialFilterDefinition? SpatialFilter { get; }

        bool IsSpatialFilterInverted { get; }

        void SetSpatialFilter(SpatialFilterDefinition definition, bool isInverted);
    }

    /// <summary>A mesh of faces (three vertex indices each).</summary>
    public interface IDbSubDMesh : ICadDbEntity
    {
        IReadOnlyList<CadPoint3D> Vertices { get; }

        IReadOnlyList<int> Faces { get; }
    }

    /// <summary>A multi-line text.</summary>
    public interface IDbMText : ICadDbEntity
    {
        string Contents { get; }

        CadPoint3D Location { get; set; }

        CadVector3D Normal { get; set; }

        CadVector3D Direction { get; set; }

        double TextHeight { get; set; }

        double ActualWidth { get; }

        double ActualHeight { get; }
    }

    /// <summary>An entity of a class the host has no code for; it is kept as it was read.</summary>
    public interface IDbProxyEntity : ICadDbEntity;

    /// <summary>
    /// A block reference's clip: the contour in the clip plane (given by its normal and elevation) and the front and back
    /// clip distances along the normal.
    /// </summary>
    public sealed class SpatialFilterDefinition(IEnumerable<CadPoint2D> contour, CadVector3D normal, double elevation, double frontClip, double backClip)
    {
        public IReadOnlyList<CadPoint2D> Contour { get; } = contour.ToArray();

        public CadVector3D Normal { get; } = normal;

        public double Elevation { get; } = elevation;

        public double FrontClip { get; } = frontClip;

        public double BackClip { get; } = backClip;
    }

    /// <summary>
    /// A made entity waiting to be appended to the block (or 3D polyline) of its entry.
    /// </summary>
    public sealed class DbNewPrimitive<T> where T : class
    {
        private readonly CadDbObject _owner;
        private readonly CadDbEntity _entity;

        internal DbNewPrimitive(CadDbObject owner, CadDbEntity entity)
        {
            _owner = owner;
            _entity = entity;
        }

        /// <summary>
        /// Adds the entity to its owner and leaves it open for write.
        /// </summary>
        public T Append()
        {
            switch (_owner)
            {
                case DbBlockTableRecord block:
                    block.AppendEntity(_entity);
                    break;
                case Db3DPolyline polyline:
                    polyline.AppendVertex((Db3DPolylineVertex)_entity);
                    break;
            }

            _entity.Open(_owner.Application ?? throw new InvalidOperationException("The owner is not open."), OpenMode.ForWrite);
            return (T)(object)_entity;
        }
    }

    /// <summary>
    /// The place of a new vertex in a 3D polyline.
    /// </summary>
    public sealed class Db3DPolylineEntry<T> where T : class
    {
        internal Db3DPolylineEntry(Db3DPolyline polyline)
        {
            Polyline = polyline;
        }

        internal Db3DPolyline Polyline { get; }
    }

    /// <summary>
    /// New entries of the drawn entities and the host's questions about them.
    /// </summary>
    public static class DbDrawnEntityEntries
    {
        /// <summary>The place a new vertex takes in the 3D polyline, which must be open for write.</summary>
        public static Db3DPolylineEntry<T> NewEntry<T>(this IDb3DPolyline polyline) where T : class
        {
            if (polyline is not Db3DPolyline { IsWriteEnabled: true } dbPolyline)
            {
                throw new InvalidOperationException("The polyline is not open for write.");
            }

            return new Db3DPolylineEntry<T>(dbPolyline);
        }

        /// <summary>Makes the entry an empty 2D polyline.</summary>
        public static DbNewPrimitive<IDbPolyline> CreatePolyline(this DbBlockTableRecordEntry<IDbPolyline> entry)
        {
            ArgumentNullException.ThrowIfNull(entry);
            return new DbNewPrimitive<IDbPolyline>(entry.Record, new DbPolyline());
        }

        /// <summary>Makes the entry a mesh of the vertices (copied) and faces (copied).</summary>
        public static DbNewPrimitive<IDbSubDMesh> CreateSubDMesh(this DbBlockTableRecordEntry<IDbSubDMesh> entry, IReadOnlyList<CadPoint3D> vertices,
            IReadOnlyList<int> faces)
        {
            ArgumentNullException.ThrowIfNull(entry);
            ArgumentNullException.ThrowIfNull(vertices);
            ArgumentNullException.ThrowIfNull(faces);
            return new DbNewPrimitive<IDbSubDMesh>(entry.Record, new DbSubDMesh(vertices.ToArray(), faces.ToArray()));
        }

        /// <summary>Whether the object is a proxy, one of a class the host has no code for.</summary>
        public static bool IsAProxy(this ICadDbObject dbObject) => dbObject is IDbProxyEntity;
    }

    internal sealed class DbLine(CadPoint3D startPoint, CadPoint3D endPoint) : CadDbEntity, IDbLine
    {
        public CadPoint3D StartPoint { get; } = startPoint;

        public CadPoint3D EndPoint { get; } = endPoint;
    }

    internal class DbCircle(CadPoint3D center, CadVector3D normal, double radius) : CadDbEntity, IDbCircle
    {
        public CadPoint3D Center { get; } = center;

        public CadVector3D Normal { get; } = normal;

        public double Radius { get; } = radius;
    }

    internal sealed class DbArc(CadPoint3D center, CadVector3D normal, double radius, double startAngle, double endAngle)
        : DbCircle(center, normal, radius), IDbArc
    {
        public double StartAngle { get; } = startAngle;

        public double EndAngle { get; } = endAngle;
    }

    internal sealed class Db3DPolyline : CadDbEntity, IDb3DPolyline
    {
        private readonly List<Db3DPolylineVertex> _vertices = new();

        public IReadOnlyList<CadPoint3D> Vertices => _vertices.Where(vertex => !vertex.IsErased).Select(vertex => vertex.Position).ToArray();

        internal void AppendVertex(Db3DPolylineVertex vertex)
        {
            Database.Add(vertex, Id);
            _vertices.Add(vertex);
        }
    }

    internal sealed class Db3DPolylineVertex(CadPoint3D position) : CadDbEntity, IDb3DPolylineVertex
    {
        public CadPoint3D Position { get; } = position;
    }

    internal sealed class DbPolyline : CadDbEntity, IDbPolyline
    {
        private readonly List<CadPoint2D> _vertices = new();

        public CadVector3D Normal { get; set; } = CadVector3D.ZAxis;

        public double Elevation { get; set; }

        public IReadOnlyList<CadPoint2D> Vertices => _vertices.ToArray();

        public void AddVertexAt(int index, CadPoint2D vertex) => _vertices.Insert(index, vertex);
    }

    internal sealed class DbBlockReference(ObjectId blockTableRecord, CadMatrix3D blockTransform) : CadDbEntity, IDbBlockReference
    {
        public ObjectId BlockTableRecord { get; internal set; } = blockTableRecord;

        public CadMatrix3D BlockTransform { get; } = blockTransform;

        public SpatialFilterDefinition? SpatialFilter { get; private set; }

        public bool IsSpatialFilterInverted { get; private set; }

        public void SetSpatialFilter(SpatialFilterDefinition definition, bool isInverted)
        {
            ArgumentNullException.ThrowIfNull(definition);
            SpatialFilter = definition;
            IsSpatialFilterInverted = isInverted;
        }
    }

    internal sealed class DbSubDMesh(IReadOnlyList<CadPoint3D> vertices, IReadOnlyList<int> faces) : CadDbEntity, IDbSubDMesh
    {
        public IReadOnlyList<CadPoint3D> Vertices { get; } = vertices;

        public IReadOnlyList<int> Faces { get; } = faces;
    }

    /// <summary>
    /// The stand-in lays a text out on one line of characters as wide as they are high.
    /// </summary>
    internal sealed class DbMText(string contents) : CadDbEntity, IDbMText
    {
        public string Contents { get; } = contents;

        public CadPoint3D Location { get; set; }

        public CadVector3D Normal { get; set; } = CadVector3D.ZAxis;

        public CadVector3D Direction { get; set; } = CadVector3D.XAxis;

        public double TextHeight { get; set; }

        public double ActualWidth => Contents.Length * TextHeight;

        public double ActualHeight => TextHeight;
    }
}

namespace Prisarix.CadInterop.Objects
{
    public static partial class CadPrimitivesFactory
    {
        /// <summary>Makes the entry a segment between the points.</summary>
        public static DbNewPrimitive<IDbLine> CreateLine(DbBlockTableRecordEntry<IDbLine> entry, CadPoint3D startPoint, CadPoint3D endPoint)
        {
            ArgumentNullException.ThrowIfNull(entry);
            return new DbNewPrimitive<IDbLine>(entry.Record, new DbLine(startPoint, endPoint));
        }

        /// <summary>Makes the entry a circle.</summary>
        public static DbNewPrimitive<IDbCircle> CreateCircle(DbBlockTableRecordEntry<IDbCircle> entry, CadPoint3D center, CadVector3D normal, double radius)
        {
            ArgumentNullException.ThrowIfNull(entry);
            return new DbNewPrimitive<IDbCircle>(entry.Record, new DbCircle(center, normal, radius));
        }

        /// <summary>Makes the entry an arc from the start to the end angle (radians).</summary>
        public static DbNewPrimitive<IDbArc> CreateArc(DbBlockTableRecordEntry<IDbArc> entry, CadPoint3D center, CadVector3D normal, double radius,
            double startAngle, double endAngle)
        {
            ArgumentNullException.ThrowIfNull(entry);
            return new DbNewPrimitive<IDbArc>(entry.Record, new DbArc(center, normal, radius, startAngle, endAngle));
        }

        /// <summary>Makes the entry a 3D polyline with no vertex yet.</summary>
        public static DbNewPrimitive<IDb3DPolyline> Create3DPolyline(DbBlockTableRecordEntry<IDb3DPolyline> entry)
        {
            ArgumentNullException.ThrowIfNull(entry);
            return new DbNewPrimitive<IDb3DPolyline>(entry.Record, new Db3DPolyline());
        }

        /// <summary>Makes the entry the polyline's next vertex.</summary>
        public static DbNewPrimitive<IDb3DPolylineVertex> Create3DPolylineVertex(Db3DPolylineEntry<IDb3DPolylineVertex> entry, CadPoint3D position)
        {
            ArgumentNullException.ThrowIfNull(entry);
            return new DbNewPrimitive<IDb3DPolylineVertex>(entry.Polyline, new Db3DPolylineVertex(position));
        }

        /// <summary>Makes the entry an insertion of the block with the transform.</summary>
        public static DbNewPrimitive<IDbBlockReference> CreateBlockReference(DbBlockTableRecordEntry<IDbBlockReference> entry, ObjectId blockTableRecordId,
            CadMatrix3D blockTransform)
        {
            ArgumentNullException.ThrowIfNull(entry);
            return new DbNewPrimitive<IDbBlockReference>(entry.Record, new DbBlockReference(blockTableRecordId, blockTransform));
        }

        /// <summary>
        /// Makes the entry a multi-line text of the data; null when the data names no text style.
        /// </summary>
        public static DbNewPrimitive<IDbMText>? TryCreateMText(DbBlockTableRecordEntry<IDbMText> entry, MTextData data)
        {
            ArgumentNullException.ThrowIfNull(entry);
            ArgumentNullException.ThrowIfNull(data);
            if (data.TextStyleId.IsNull)
            {
                return null;
            }

            return new DbNewPrimitive<IDbMText>(entry.Record, new DbMText(data.Text)
            {
                Location = data.Location, Normal = data.Normal, Direction = data.Direction, TextHeight = data.TextHeight
            });
        }
    }
}
