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

        public Color Color { get; set; }

        public Transparency Transparency { get; set; }

        public ObjectId LayerId { get; set; }

        public ObjectId LineTypeId { get; set; }

        public FillType FillType { get; set; }

        public LineWeight LineWeight { get; set; }

        public double LineTypeScale { get; set; }

        public double Thickness { get; set; }

        public ObjectId VisualStyleId { get; set; }

        public void SetSelectionMarker(GsMarker gsMarker)
        {
        }

        public GiSubEntityTraitsCookie NewTraits() => new(this);

        public IGiWorldGeometry Geometry() => this;

        public IGiSubEntityTraits SubEntityTraits() => this;

        public bool TryDrawBlockTableRecord(ObjectId blockTableRecordId) => Add("Block");

        public void DrawMText(MTextCookie text) => Add("MText", text.Data.Location);

        public CadMatrix3D GetModelToWorldTransform() => _transforms.TryPeek(out var matrix) ? matrix : new(CadPoint3D.Zero, CadVector3D.XAxis, CadVector3D.YAxis, CadVector3D.ZAxis);

        public CadMatrix3D GetWorldToModelTransform() => _transforms.Count == 0
            ? GetModelToWorldTransform()
            : throw new NotSupportedException("The stand-in does not invert pushed transforms.");

        public void PushModelTransform(CadMatrix3D matrix) => _transforms.Push(matrix);

        public void PopModelTransform() => _transforms.Pop();

        public IDisposable PushPlanarClipBoundaryScoped(ReadOnlySpan<CadPlane> planes) => new Scope();

        public IDisposable PushPolygonalClipBoundaryScoped(ReadOnlySpan<CadPoint2D> points, double frontClip, double backClip) => new Scope();

        public void Circle(CadPoint3D center, double radius, CadVector3D normal) => Add("Circle", center);

        public void Circle(CadPoint3D firstPoint, CadPoint3D secondPoint, CadPoint3D thirdPoint) => Add("Circle", firstPoint, secondPoint, thirdPoint);

        public void CircularArc(CadPoint3D center, double radius, CadVector3D normal, CadVector3D startVector, double sweepAngle, ArcType arcType) => Add("Arc", center);

        public void CircularArc(CadPoint3D firstPoint, CadPoint3D secondPoint, CadPoint3D thirdPoint, ArcType arcType) => Add("Arc", firstPoint, secondPoint, thirdPoint);

        public void Polyline(ReadOnlySpan<CadPoint3D> vertices, CadVector3D normal) => Add("Polyline", vertices.ToArray());

        public void WorldLine(CadPoint3D first, CadPoint3D second) => Add("Line", first, second);

        public void Polygon(ReadOnlySpan<CadPoint3D> vertices) => Add("Polygon", vertices.ToArray());

        public void Shell(IReadOnlyList<CadPoint3D> vertices, IReadOnlyList<int> indices) => Add("Shell", vertices.ToArray());

        public void Shell(ReadOnlySpan<CadPoint3D> vertices, ReadOnlySpan<int> indices) => Add("Shell", vertices.ToArray());

        public void Text(CadPoint3D position, CadVector3D normal, CadVector3D direction, double height, double width, double oblique, string text) => Add("Text", position);

        public void XLine(CadPoint3D firstPoint, CadPoint3D secondPoint) => Add("XLine", firstPoint, secondPoint);

        public void Ray(CadPoint3D basePoint, CadPoint3D throughPoint) => Add("Ray", basePoint, throughPoint);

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
