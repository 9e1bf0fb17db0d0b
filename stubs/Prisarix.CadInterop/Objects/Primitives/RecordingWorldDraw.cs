// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the world draw context the host hands an entity to draw.
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CadInterop.Objects.Primitives.MText;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Keeps what an entity draws, in drawing units, with the colour it was drawn in; model transforms are kept
    /// on a stack, clip boundaries are not applied.
    /// </summary>
    public sealed class RecordingWorldDraw : IGiWorldDraw, IGiWorldGeometry, IGiSubEntityTraits, IGiContext
    {
        private readonly Stack<CadMatrix3D> _transforms = new();

        /// <summary>
        /// Each drawn primitive: its kind, its points and the colour it took.
        /// </summary>
        public List<(string Kind, CadPoint3D[] Points, Color Color)> Primitives { get; } = new();

        /// <summary>
        /// The content of each text drawn, in drawing order.
        /// </summary>
        public List<string> Texts { get; } = new();

        public Color Color { get; set; }

        public Transparency Transparency { get; set; }

        public ObjectId LayerId { get; set; }

        public ObjectId LineTypeId { get; set; }

        public FillType FillType { get; set; }

        public LineWeight LineWeight { get; set; }

        public double LineTypeScale { get; set; }

        public double Thickness { get; set; }

        public ObjectId VisualStyleId { get; set; }

        /// <summary>
        /// The marker is ignored, so recorded primitives carry no selection marker and nothing
        /// recorded ties a primitive to a subentity.
        /// </summary>
        public void SetSelectionMarker(GsMarker gsMarker)
        {
        }

        public GiSubEntityTraitsCookie NewTraits() => new(this);

        public IGiWorldGeometry Geometry() => this;

        public IGiSubEntityTraits SubEntityTraits() => this;

        /// <summary>
        /// Adds one "Block" primitive with no points and returns true for any id, the null id
        /// included. The record's entities are not drawn, whereas IGiWorldDraw describes this call
        /// as drawing them and giving false when the record cannot be drawn.
        /// </summary>
        public bool TryDrawBlockTableRecord(ObjectId blockTableRecordId) => Add("Block");

        public void DrawMText(MTextCookie text)
        {
            Texts.Add(text.Data.Text);
            Add("MText", text.Data.Location);
        }

        public CadMatrix3D GetModelToWorldTransform() => _transforms.TryPeek(out var matrix) ? matrix : new(CadPoint3D.Zero, CadVector3D.XAxis, CadVector3D.YAxis, CadVector3D.ZAxis);

        public CadMatrix3D GetWorldToModelTransform() => Inverse(GetModelToWorldTransform());

        /// <summary>
        /// As the host: a pushed transform is applied inside the ones pushed before it.
        /// </summary>
        public void PushModelTransform(CadMatrix3D matrix) => _transforms.Push(Compose(GetModelToWorldTransform(), matrix));

        private static CadMatrix3D Compose(CadMatrix3D outer, CadMatrix3D inner)
        {
            CadVector3D Direction(CadVector3D v) => new(outer.XAxis.X * v.X + outer.YAxis.X * v.Y + outer.ZAxis.X * v.Z,
                outer.XAxis.Y * v.X + outer.YAxis.Y * v.Y + outer.ZAxis.Y * v.Z, outer.XAxis.Z * v.X + outer.YAxis.Z * v.Y + outer.ZAxis.Z * v.Z);
            var origin = Direction(new CadVector3D(inner.Origin.X, inner.Origin.Y, inner.Origin.Z));
            return new(new CadPoint3D(outer.Origin.X + origin.X, outer.Origin.Y + origin.Y, outer.Origin.Z + origin.Z),
                Direction(inner.XAxis), Direction(inner.YAxis), Direction(inner.ZAxis));
        }

        private static CadMatrix3D Inverse(CadMatrix3D m)
        {
            static CadVector3D Cross(CadVector3D a, CadVector3D b) => new(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
            static double Dot(CadVector3D a, CadVector3D b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
            var determinant = Dot(m.XAxis, Cross(m.YAxis, m.ZAxis));
            var (r0, r1, r2) = (Cross(m.YAxis, m.ZAxis), Cross(m.ZAxis, m.XAxis), Cross(m.XAxis, m.YAxis));
            r0 = new(r0.X / determinant, r0.Y / determinant, r0.Z / determinant);
            r1 = new(r1.X / determinant, r1.Y / determinant, r1.Z / determinant);
            r2 = new(r2.X / determinant, r2.Y / determinant, r2.Z / determinant);
            var origin = new CadVector3D(m.Origin.X, m.Origin.Y, m.Origin.Z);
            return new(new CadPoint3D(-Dot(r0, origin), -Dot(r1, origin), -Dot(r2, origin)),
                new(r0.X, r1.X, r2.X), new(r0.Y, r1.Y, r2.Y), new(r0.Z, r1.Z, r2.Z));
        }

        public void PopModelTransform() => _transforms.Pop();

        public IDisposable PushPlanarClipBoundaryScoped(ReadOnlySpan<CadPlane> planes) => new Scope();

        public IDisposable PushPolygonalClipBoundaryScoped(ReadOnlySpan<CadPoint2D> points, double frontClip, double backClip) => new Scope();

        /// <summary>
        /// Circles and arcs given by centre keep only the centre. Radius, normal, start vector and
        /// sweep are not recorded.
        /// </summary>
        public void Circle(CadPoint3D center, double radius, CadVector3D normal) => Add("Circle", center);

        public void Circle(CadPoint3D firstPoint, CadPoint3D secondPoint, CadPoint3D thirdPoint) => Add("Circle", firstPoint, secondPoint, thirdPoint);

        public void CircularArc(CadPoint3D center, double radius, CadVector3D normal, CadVector3D startVector, double sweepAngle, ArcType arcType) => Add("Arc", center);

        public void CircularArc(CadPoint3D firstPoint, CadPoint3D secondPoint, CadPoint3D thirdPoint, ArcType arcType) => Add("Arc", firstPoint, secondPoint, thirdPoint);

        public void Polyline(ReadOnlySpan<CadPoint3D> vertices, CadVector3D normal) => Add("Polyline", vertices.ToArray());

        public void WorldLine(CadPoint3D first, CadPoint3D second) => Add("Line", first, second);

        public void Polygon(ReadOnlySpan<CadPoint3D> vertices) => Add("Polygon", vertices.ToArray());

        /// <summary>
        /// Both Shell overloads keep only the vertices and drop the face indices.
        /// </summary>
        public void Shell(IReadOnlyList<CadPoint3D> vertices, IReadOnlyList<int> indices) => Add("Shell", vertices.ToArray());

        public void Shell(ReadOnlySpan<CadPoint3D> vertices, ReadOnlySpan<int> indices) => Add("Shell", vertices.ToArray());

        public void Text(CadPoint3D position, CadVector3D normal, CadVector3D direction, double height, double width, double oblique, string text)
        {
            Texts.Add(text);
            Add("Text", position);
        }

        public void XLine(CadPoint3D firstPoint, CadPoint3D secondPoint) => Add("XLine", firstPoint, secondPoint);

        public void Ray(CadPoint3D basePoint, CadPoint3D throughPoint) => Add("Ray", basePoint, throughPoint);

        /// <summary>
        /// Points are kept exactly as they are passed in. The model transforms pushed on the stack
        /// are not applied to them, unlike the host, where geometry drawn after PushModelTransform
        /// is placed through that transform.
        /// </summary>
        private bool Add(string kind, params CadPoint3D[] points)
        {
            Primitives.Add((kind, points, Color));
            return true;
        }

        /// <summary>
        /// Whether the recorded draw stands for a plot or an export.
        /// </summary>
        public bool PlotGeneration { get; set; }

        /// <summary>
        /// The draw's context: this recording draw.
        /// </summary>
        public IGiContext Context() => this;

        /// <summary>
        /// Whether the draw goes to a plot or an export.
        /// </summary>
        public bool IsPlotGeneration() => PlotGeneration;

        private sealed class Scope : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
