/*
 * Adapts drawing calls that take the program's value objects (positions, lengths, angles, vectors,
 * bounding boxes) to a wrapped CAD geometry interface. Each coordinate and length is converted
 * into CAD units by multiplying it with a scale fixed at construction. Point and index collections
 * are copied into pooled arrays through the nested ArrayHandler, and the using declarations in
 * each method hand those arrays back to the shared pool after the wrapped call returns. Transforms
 * pushed in go through the same scale, while transforms read back are converted with its
 * reciprocal. Empty shells and empty or degenerate clip boxes skip the wrapped call.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using Eldeza.CadGeometryConverters;
using Eldeza.Geometry;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using static System.MemoryExtensions;

namespace Eldeza.CadViewEntities
{
    /// <summary>
    /// Subclasses supply the wrapped geometry and the scale through the protected constructor.
    /// </summary>
    internal abstract class GiGeometry : IGiGeometry
    {
        /// <summary>
        /// A reusable wrapper built once with the scale. Each ToCadPointList call replaces its
        /// inner list, so it holds only the vertices of the most recent list-based Shell call.
        /// </summary>
        private readonly CadPoint3dList _pointList;
        private readonly Prisarix.CadInterop.Objects.Primitives.IGiGeometry _geometry;
        /// <summary>
        /// Factor from model units to CAD units, applied to every point and length sent on. For
        /// example, with a scale of 1000, a radius of 0.5 m reaches the CAD side as 500.
        /// </summary>
        private readonly Prisarix.Common.InternationalSystemOfUnits.PositiveScalar _scale;

        /// <summary>
        /// Nothing is copied here: the vertices are handed to the shared _pointList, and the same
        /// instance is returned on every call.
        /// </summary>
        private CadPoint3dList ToCadPointList(IReadOnlyList<Prisarix.Common.ValueObjects.Common.Position3D> vertices)
        {
            _pointList.SetInnerList(vertices);
            return _pointList;
        }

        protected GiGeometry(Prisarix.CadInterop.Objects.Primitives.IGiGeometry geometry, Prisarix.Common.InternationalSystemOfUnits.PositiveScalar scale)
        {
            Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
            _geometry = geometry;
            _scale = scale;
            _pointList = new CadPoint3dList((double)scale);
        }

        /// <summary>
        /// Reads the CAD transform and converts it back with the reciprocal, so a scale of 1000
        /// gives ToMatrix a factor of 0.001. The world-to-model getter below does the same.
        /// </summary>
        public Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct GetModelToWorldTransform() => _geometry.GetModelToWorldTransform().ToMatrix(1 / (double)_scale);

        public Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct GetWorldToModelTransform() => _geometry.GetWorldToModelTransform().ToMatrix(1 / (double)_scale);

        public void PushModelTransform(Prisarix.Common.ValueObjects.Common.Vector3 normal)
        {
            // The normal is first turned into a plane-to-world matrix and then scaled into a CAD
            // matrix, just as the matrix overload does.
            var planeToWorld = normal.PlaneToWorld();
            _geometry.PushModelTransform(planeToWorld.ToCadMatrix((double)_scale));
        }

        public void PushModelTransform(in TransformationMatrixStruct matrix)
        {
            _geometry.PushModelTransform(matrix.ToCadMatrix((double)_scale));
        }

        public void PopModelTransform()
        {
            // Needs no scale, because it only removes a transform that one of the Push overloads
            // added.
            _geometry.PopModelTransform();
        }

        public unsafe IDisposable PushPlanarClipBoundaryScoped(Prisarix.Common.ValueObjects.Common.BoundingBox3D clipBox)
        {
            // Empty or degenerate boxes return a shared no-op disposable. No clip is pushed, but
            // callers can still dispose the result without checking.
            if (clipBox.IsNone() || clipBox.IsDegenerate())
            {
                return NoOpDisposable.Instance;
            }

            var min = clipBox.Min.ToCadPoint((double)_scale);
            var max = clipBox.Max.ToCadPoint((double)_scale);

            // Six half-space planes, two per axis. Each passes through the min or max coordinate,
            // and its normal points toward the box interior (+X at min.X, -X at max.X, and so on).
            // The span lives on the stack and lasts only for this call.
            Span<CadPlane> planes = stackalloc CadPlane[]
            {
                new CadPlane(new CadPoint3D(min.X, 0, 0), new CadVector3D(1, 0, 0)),
                new CadPlane(new CadPoint3D(max.X, 0, 0), new CadVector3D(-1, 0, 0)),
                new CadPlane(new CadPoint3D(0, min.Y, 0), new CadVector3D(0, 1, 0)),
                new CadPlane(new CadPoint3D(0, max.Y, 0), new CadVector3D(0, -1, 0)),
                new CadPlane(new CadPoint3D(0, 0, min.Z), new CadVector3D(0, 0, 1)),
                new CadPlane(new CadPoint3D(0, 0, max.Z), new CadVector3D(0, 0, -1)),
            };

            return _geometry.PushPlanarClipBoundaryScoped(planes);
        }

        public IDisposable PushPrismClipBoundaryScoped(ReadOnlyList<Prisarix.Common.ValueObjects.Common.Position3D> baseContour, Prisarix.Common.InternationalSystemOfUnits.Meter minZ, Prisarix.Common.InternationalSystemOfUnits.Meter maxZ)
        {
            // Rejects an uninitialised ReadOnlyList struct before any vertex is read.
            Guard.ThrowIf.Argument.IsStructNotInitialized(baseContour.IsValid, nameof(baseContour));

            // Only X and Y of each scaled contour point are kept, so the contour is projected onto
            // the XY plane. The prism's Z extent comes from minZ and maxZ instead.
            using var pointsArray = ToCadPoint2dArray(baseContour);

            var maxZValue = ValueObjectsAccess.Meter.ValueInMeter(maxZ) * (double)_scale;
            var minZValue = ValueObjectsAccess.Meter.ValueInMeter(minZ) * (double)_scale;

            // The wrapped call takes the upper Z bound before the lower one. The pooled 2D array
            // is returned to the pool when the method exits, after this call has finished.
            return _geometry.PushPolygonalClipBoundaryScoped(pointsArray.AsSpan(), maxZValue, minZValue);
        }
      
        public void Circle(Prisarix.Common.ValueObjects.Common.Position3D center, Prisarix.Common.ValueObjects.Common.Length radius, Prisarix.Common.ValueObjects.Common.Vector3 normal)
        {
            Guard.ThrowIf.Argument.IsNull(radius, nameof(radius));
            var radiusValue = ValueObjectsAccess.Meter.ValueInMeter(radius.Meter);
            // Centre and radius are scaled. The normal is a direction, so it is converted without
            // the scale.
            _geometry.Circle(center.ToCadPoint((double)_scale), radiusValue * (double)_scale, normal.ToCadVector());
        }
        public void Circle(Prisarix.Common.ValueObjects.Common.Position3D firstPoint, Prisarix.Common.ValueObjects.Common.Position3D secondPoint, Prisarix.Common.ValueObjects.Common.Position3D thirdPoint) 
            => _geometry.Circle(firstPoint.ToCadPoint((double)_scale), secondPoint.ToCadPoint((double)_scale), thirdPoint.ToCadPoint((double)_scale));
        public void CircularArc(Prisarix.Common.ValueObjects.Common.Position3D center, Prisarix.Common.ValueObjects.Common.Length radius, Prisarix.Common.ValueObjects.Common.Vector3 normal, Prisarix.Common.ValueObjects.Common.Vector3 startVector, Prisarix.Common.ValueObjects.Common.Angle sweepAngle, ArcType arcType)
        {
            Guard.ThrowIf.Argument.IsNull(radius, nameof(radius));
            var radiusValue = ValueObjectsAccess.Meter.ValueInMeter(radius.Meter);
            // The sweep angle goes on in radians and is not scaled, because only lengths and
            // points change with the scale.
            var sweepValue = ValueObjectsAccess.Radian.ValueInRadian(sweepAngle.Radian);
            _geometry.CircularArc(center.ToCadPoint((double)_scale), radiusValue * (double)_scale, normal.ToCadVector(), startVector.ToCadVector(), sweepValue, arcType);
        }
        public void CircularArc(Prisarix.Common.ValueObjects.Common.Position3D firstPoint, Prisarix.Common.ValueObjects.Common.Position3D secondPoint, Prisarix.Common.ValueObjects.Common.Position3D thirdPoint, ArcType arcType)
            => _geometry.CircularArc(firstPoint.ToCadPoint((double)_scale), secondPoint.ToCadPoint((double)_scale), thirdPoint.ToCadPoint((double)_scale), arcType);
        public void Polyline(IReadOnlyList<Prisarix.Common.ValueObjects.Common.Position3D> vertices, Prisarix.Common.ValueObjects.Common.Vector3 normal)
        {
            Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));
            // The list is copied into a pooled array of scaled CAD points. The array goes back to
            // the pool when the method exits.
            using var pointsArray = ToCadPointArray(vertices);
            _geometry.Polyline(pointsArray.AsSpan(), normal.ToCadVector());
        }

        public void Polyline(ReadOnlySpan<Prisarix.Common.ValueObjects.Common.Position3D> vertices, Prisarix.Common.ValueObjects.Common.Vector3 normal)
        {
            using var pointsArray = ToCadPointArray(vertices);
            _geometry.Polyline(pointsArray.AsSpan(), normal.ToCadVector());
        }

        public unsafe void Line(Prisarix.Common.ValueObjects.Common.Position3D start, Prisarix.Common.ValueObjects.Common.Position3D end, Prisarix.Common.ValueObjects.Common.Vector3 normal)
        {
            // A two-vertex stack span lets a line reuse the span overload of Polyline without a
            // heap allocation.
            Span<Prisarix.Common.ValueObjects.Common.Position3D> vertices = stackalloc Prisarix.Common.ValueObjects.Common.Position3D[]
            {
                start,
                end,
            };

            Polyline(vertices, normal);
        }

        public void WorldLine(Prisarix.Common.ValueObjects.Common.Position3D first, Prisarix.Common.ValueObjects.Common.Position3D second) => _geometry.WorldLine(first.ToCadPoint((double)_scale), second.ToCadPoint((double)_scale));

        public void Polygon(IReadOnlyList<Prisarix.Common.ValueObjects.Common.Position3D> vertices)
        {
            Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));
            using var pointsArray = ToCadPointArray(vertices);
            _geometry.Polygon(pointsArray.AsSpan());
        }

        public void Polygon(ReadOnlySpan<Prisarix.Common.ValueObjects.Common.Position3D> vertices)
        {
            using var pointsArray = ToCadPointArray(vertices);
            _geometry.Polygon(pointsArray.AsSpan());
        }

        public void Shell(IReadOnlyList<Prisarix.Common.ValueObjects.Common.Position3D> vertices, IReadOnlyList<int> indices)
        {
            Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));
            Guard.ThrowIf.Argument.IsNull(indices, nameof(indices));
            // An empty index list draws nothing: the wrapped call is skipped and the vertices are
            // not converted.
            if (indices.Count == 0)
                return;

            // This variant passes the shared point-list wrapper rather than a pooled copy of the
            // vertices.
            var cadPoints = ToCadPointList(vertices);
            _geometry.Shell(cadPoints, indices);
        }

        public void Shell(ReadOnlySpan<Prisarix.Common.ValueObjects.Common.Position3D> vertices, ReadOnlySpan<int> indices)
        {
            // As in the list overload, no indices means no call and no vertex conversion.
            if (indices.Length == 0)
                return;

            using var pointsArray = ToCadPointArray(vertices);
            _geometry.Shell(pointsArray.AsSpan(), indices);
        }

        public void Shell(ReadOnlySpan<Prisarix.Common.ValueObjects.Common.Position3D> vertices, IReadOnlyList<int> indices)
        {
            Guard.ThrowIf.Argument.IsNull(indices, nameof(indices));
            if (indices.Count == 0)
                return;

            using var pointsArray = ToCadPointArray(vertices);
            // The index list is copied into a pooled array so that both arguments reach the
            // wrapped call as spans.
            using var indicesArray = ToIndicesArray(indices);
            _geometry.Shell(pointsArray.AsSpan(), indicesArray.AsSpan());
        }

        public void Text(Prisarix.Common.ValueObjects.Common.Position3D position, Prisarix.Common.ValueObjects.Common.Vector3 normal, Prisarix.Common.ValueObjects.Common.Vector3 direction, Prisarix.Common.ValueObjects.Common.Length height, Prisarix.Common.ValueObjects.Common.Distance width, double oblique, string text)
        {
            Guard.ThrowIf.Argument.IsNull(height, nameof(height));
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
            // Height and width are scaled like other lengths, while oblique is passed unchanged.
            _geometry.Text(position.ToCadPoint((double)_scale), normal.ToCadVector(), direction.ToCadVector(), 
                ValueObjectsAccess.Meter.ValueInMeter(height.Meter) * (double)_scale,
                ValueObjectsAccess.Meter.ValueInMeter(width.Meter) * (double)_scale, 
                oblique,
                text);
        }

        public void XLine(Prisarix.Common.ValueObjects.Common.Position3D firstPoint, Prisarix.Common.ValueObjects.Common.Position3D secondPoint)
            => _geometry.XLine(firstPoint.ToCadPoint((double)_scale), secondPoint.ToCadPoint((double)_scale));

        public void Ray(Prisarix.Common.ValueObjects.Common.Position3D basePoint, Prisarix.Common.ValueObjects.Common.Position3D throughPoint)
            => _geometry.Ray(basePoint.ToCadPoint((double)_scale), throughPoint.ToCadPoint((double)_scale));

        private ArrayHandler<CadPoint3D> ToCadPointArray(ReadOnlySpan<Prisarix.Common.ValueObjects.Common.Position3D> vertices)
        {
            // The pooled array may be longer than requested, so writes and reads go through
            // AsSpan, which is trimmed to vertices.Length.
            var pointsArray = new ArrayHandler<CadPoint3D>(vertices.Length);

            for (int i = 0; i < vertices.Length; i++)
                pointsArray.AsSpan()[i] = vertices[i].ToCadPoint((double)_scale);
            return pointsArray;
        }

        private ArrayHandler<CadPoint3D> ToCadPointArray(IReadOnlyList<Prisarix.Common.ValueObjects.Common.Position3D> vertices)
        {
            var pointsArray = new ArrayHandler<CadPoint3D>(vertices.Count);

            for (int i = 0; i < vertices.Count; i++)
                pointsArray.AsSpan()[i] = vertices[i].ToCadPoint((double)_scale);
            return pointsArray;
        }

        private ArrayHandler<CadPoint2D> ToCadPoint2dArray(ReadOnlyList<Prisarix.Common.ValueObjects.Common.Position3D> vertices)
        {
            // Allocates one 2D slot per contour vertex. The Z values are dropped in the loop
            // below.
            var pointsArray = new ArrayHandler<CadPoint2D>(vertices.Count);

            for (int i = 0; i < vertices.Count; i++)
            {
                var point = vertices[i].ToCadPoint((double)_scale);
                pointsArray.AsSpan()[i] = new CadPoint2D(point.X, point.Y);
            }
            return pointsArray;
        }

        private ArrayHandler<int> ToIndicesArray(IReadOnlyList<int> indices)
        {
            // Copies the indices one by one, because the wrapped Shell overload used here takes a
            // span.
            var indicesArray = new ArrayHandler<int>(indices.Count);

            for (int i = 0; i < indices.Count; i++)
                indicesArray.AsSpan()[i] = indices[i];

            return indicesArray;
        }

        /// <summary>
        /// Explicit interface member that forwards to the public overload, so calls made through
        /// the interface get the same scaling.
        /// </summary>
        void IGiGeometry.PushModelTransform(in TransformationMatrixStruct matrix)
        {
            this.PushModelTransform(matrix);
        }

        /// <summary>
        /// A ref struct cannot be boxed or outlive the method that created it, which suits its use
        /// in using declarations. Pattern-based disposal lets using call Dispose without an
        /// interface.
        /// </summary>
        private readonly ref struct ArrayHandler<T>
        {
            private readonly T[] _array;
            private readonly int _length;

            /// <summary>
            /// Stores the requested count because ArrayPool can hand out a larger array than asked
            /// for.
            /// </summary>
            public ArrayHandler(int count)
            {
                _array = ArrayPool<T>.Shared.Rent(count);
                _length = count;
            }

            public void Dispose()
            {
                // A default-constructed handler has no array, so disposing it returns nothing to
                // the pool.
                if (_array != null)
                {
                    ArrayPool<T>.Shared.Return(_array);
                }
            }

            /// <summary>
            /// Slices the rented array to the requested length, so callees never see leftover slots
            /// beyond count.
            /// </summary>
            public Span<T> AsSpan() => _array.AsSpan(0, _length);
        }
    }
}
