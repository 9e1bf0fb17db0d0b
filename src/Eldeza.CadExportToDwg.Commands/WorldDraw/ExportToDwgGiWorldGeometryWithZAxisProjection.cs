/*
 * Wraps another export geometry and passes almost every drawing call to it unchanged, adding null
 * or struct guards on the list, text and clip-boundary overloads. Circles and arcs are instead
 * turned into angle ranges and handed to CircularPolyline, and AddCircular2DPolyline writes such a
 * range straight into the destination model space as one polyline of short straight segments.
 * Lengths and coordinates are multiplied by the drawing scale before they reach that polyline, and
 * ToCadPoint2D rejects any point whose scaled Z is not near zero. The scale and the comparison
 * tolerance are set once in the constructor and shared by all these conversions.
 */
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;
using GiSubEntityTraitsCookie = Eldeza.CadViewEntities.GiSubEntityTraitsCookie;
using MTextData = Eldeza.CadViewEntities.MTextData;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using System;
using System.Collections.Generic;
using Eldeza.CadExportToDwg.Commands.SubEntityTraits;
using Eldeza.CadGeometryConverters;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry;
using Prisarix.Extensions;
using Prisarix.StructLinq;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw
{
	/// <summary> Цилиндры экспортируются в сегментированные полилинии. В этом классе проекция прозрачных цилиндров триангулируется.
	/// 		  Грани образуются из четырёх точек.При экспорте в dwg проекция состоит не из треугольников, а из многоугольников,
	/// 		  которые экспортируются. Таким образом, создаются двойные линии. Это не соответствует проекции прозрачных колец.
	/// 		  В данном классе это исправляется. </summary>
	internal sealed partial class ExportToDwgGiWorldGeometryWithZAxisProjection : IExportToDwgGiWorldGeometry
	{
		private readonly IExportToDwgGiWorldGeometry _geometry;
		private readonly IDbBlockTableRecord _destinationModelSpace;
		/// <summary>
		/// Factor from metres to drawing units, applied alike to coordinates, elevations and the
		/// comparison tolerance.
		/// </summary>
		private readonly PositiveScalar _dwgScale;
		/// <summary>
		/// Tolerance in drawing units for the flatness check in ToCadPoint2D.
		/// </summary>
		private readonly double _comparisonEpsilon;
		
		public ExportToDwgGiWorldGeometryWithZAxisProjection([NotNull] IExportToDwgGiWorldGeometry geometry,
			[NotNull] IDbBlockTableRecord destinationModelSpace, PositiveScalar dwgScale)
		{
			Guard.ThrowIf.Argument.IsNull(destinationModelSpace, nameof(destinationModelSpace));
			Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
			 
			_geometry = geometry;
			_destinationModelSpace = destinationModelSpace;
			_dwgScale = dwgScale;
			// The metre epsilon is scaled the same way as coordinates so that it compares against
			// scaled values; with scale 1000 the tolerance is 1000 times the metre epsilon.
			_comparisonEpsilon = ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon) * (double) dwgScale;
		}

		#region IGiWorldGeometry

		public IGiSubEntityTraitsForExport GiSubEntityTraitsForExport => _geometry.GiSubEntityTraitsForExport;
		
		public void AddBlockReference(ObjectId blockTableRecordId) => _geometry.AddBlockReference(blockTableRecordId);

		#endregion

		#region IGiGeometry
		
		public TransformationMatrixStruct GetModelToWorldTransform() => _geometry.GetModelToWorldTransform();

		public TransformationMatrixStruct GetWorldToModelTransform() => _geometry.GetWorldToModelTransform();

		public void PushModelTransform(Vector3 normal) => _geometry.PushModelTransform(normal);

		public void PushModelTransform(in TransformationMatrixStruct matrix) => _geometry.PushModelTransform(in matrix);

		void IGiGeometry.PushModelTransform(in TransformationMatrixStruct matrix) => PushModelTransform(matrix);

		public void PopModelTransform() => _geometry.PopModelTransform();

		public IDisposable PushPlanarClipBoundaryScoped(BoundingBox3D clipBox) => _geometry.PushPlanarClipBoundaryScoped(clipBox);

		public IDisposable PushPrismClipBoundaryScoped(ReadOnlyList<Position3D> baseContour, Meter minZ, Meter maxZ)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(baseContour.IsValid, nameof(baseContour));
			return _geometry.PushPrismClipBoundaryScoped(baseContour, minZ, maxZ);
		}
		
		public void Circle(Position3D center, Length radius, Vector3 normal)
		{
			Guard.ThrowIf.Argument.IsNull(radius, nameof(radius));

			CircularPolyline(center, radius, normal, Angle.Zero, Angle.TwoPi);
		}

		/// <summary>
		/// Angular length of one segment: pi/16 gives 32 segments for a full circle and 8 for a
		/// quarter arc.
		/// </summary>
		private static readonly Angle CircleSplitStep = Angle.Pi / 16;

		public void CircularArc(Position3D center, Length radius, Vector3 normal, Vector3 startVector, Angle sweepAngle, ArcType arcType)
		{
			Guard.ThrowIf.Argument.IsNull(radius, nameof(radius));

			if (arcType != ArcType.Simple)
				throw new NotImplementedException();
			// The start angle is the rotation of startVector about normal, and the end angle is
			// that plus the signed sweep.
			var startAngle = GeometryUtils.GetRotation(normal, startVector);

			CircularPolyline(center, radius, normal, startAngle, startAngle + sweepAngle);
		}

		public void CircularArc(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint, ArcType arcType)
		{
			if (arcType != ArcType.Simple)
				throw new NotImplementedException();

			// When no arc can be found through the three points, the shape falls back to two
			// straight lines meeting at the middle point, drawn with the Z axis as normal.
			if (!GeometryUtils.TryFindArcParameters(firstPoint, secondPoint, thirdPoint, out var arc))
			{
				Line(firstPoint, secondPoint, Vector3.ZAxis);
				Line(secondPoint, thirdPoint, Vector3.ZAxis);
				return;
			}
			
			CircularPolyline(arc.Center, arc.Radius, arc.Normal, arc.StartAngle, arc.EndAngle);
		}

		private void AddCircular2DPolyline(Length radius, Angle startAngle, Angle endAngle, Vector3 transformedNormal,
			Meter distanceToPlane, TransformationMatrixStruct circlePlaneToPolylinePlane)
		{
			// Number of whole steps needed to cover the span, rounded up: a full circle gives
			// ceil(2π / (π/16)) = 32, and a span whose end is not after its start gives 0 through
			// Math.Max.
			var circleStepsCount = (uint) Math.Max(0.0, Math.Ceiling((endAngle - startAngle) / CircleSplitStep));
			var polyline = _destinationModelSpace.NewEntry<IDbPolyline>().CreatePolyline().Append();
			using (var polylineCookie = polyline.ToCookie())
			{
				// The new polyline takes the sub-entity traits currently held by the inner
				// geometry.
				polyline.SetTraits(GiSubEntityTraitsForExport);
				polyline.Normal = transformedNormal.ToCadVector();
				// Elevation is the plane offset in drawing units; 2 m at scale 1000 gives 2000.
				polyline.Elevation = ToCadDistance(distanceToPlane);

				for (uint i = 0; i < circleStepsCount; i++)
				{
					// Each angle is computed from the step index rather than accumulated, so
					// rounding error does not build up along the arc.
					var angle = startAngle + new Angle(CircleSplitStep.Radian * i);
					AddArcVertex(polyline, radius, circlePlaneToPolylinePlane, angle, i);
				}

				// The last vertex is placed exactly at endAngle, so the polyline ends where asked
				// even when the span is not a multiple of the step; a full circle gets indices 0
				// to 31 from the loop and index 32 here, 33 vertices in all, and an empty span
				// gets this vertex alone.
				AddArcVertex(polyline, radius, circlePlaneToPolylinePlane, endAngle, circleStepsCount);
			}
		}

		private CadPoint2D ToCadPoint2D(in Position3D position3D)
		{
			var cadPoint = position3D.ToCadPoint((double) _dwgScale);
			// A scaled Z farther than the tolerance from zero means the point does not lie in the
			// polyline plane, and the precondition throws with "Invalid projection"; otherwise Z
			// is dropped.
			Guard.ThrowIf.Precondition.Failed(cadPoint.Z.EqualsWithEpsilon(0, _comparisonEpsilon), "Invalid projection");

			return new CadPoint2D(cadPoint.X, cadPoint.Y);
		}
		
		private double ToCadDistance(in Meter distance) => ValueObjectsAccess.Meter.ValueInMeter(distance) * (double) _dwgScale;

		/// <summary>
		/// From here on, calls go straight to the inner geometry; the list-based overloads only add
		/// null guards first.
		/// </summary>
		public void Line(Position3D start, Position3D end, Vector3 normal) => _geometry.Line(start, end, normal);

		public void WorldLine(Position3D first, Position3D second) => _geometry.WorldLine(first, second);

		public void Polygon(IReadOnlyList<Position3D> vertices)
		{
			Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));

			_geometry.Polygon(vertices);
		}

		public void Polygon(ReadOnlySpan<Position3D> vertices) => _geometry.Polygon(vertices);

		public void Shell(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> indices)
		{
			Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));
			Guard.ThrowIf.Argument.IsNull(indices, nameof(indices));

			_geometry.Shell(vertices, indices);
		}

		public void Shell(ReadOnlySpan<Position3D> vertices, ReadOnlySpan<int> indices) => _geometry.Shell(vertices, indices);

		public void Shell(ReadOnlySpan<Position3D> vertices, IReadOnlyList<int> indices)
		{
			Guard.ThrowIf.Argument.IsNull(indices, nameof(indices));

			_geometry.Shell(vertices, indices);
		}

		public void Text(Position3D position, Vector3 normal, Vector3 direction, Length height, Distance width, double oblique, string text)
		{
			Guard.ThrowIf.Argument.IsNull(height, nameof(height));
			Guard.ThrowIf.Argument.IsNull(text, nameof(text));

			_geometry.Text(position, normal, direction, height, width, oblique, text);
		}

		public void Polyline(IReadOnlyList<Position3D> vertices, Vector3 normal)
		{
			Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));
			_geometry.Polyline(vertices, normal);
		}

		public void Polyline(ReadOnlySpan<Position3D> vertices, Vector3 normal) => _geometry.Polyline(vertices, normal);

		public void XLine(Position3D firstPoint, Position3D secondPoint) => _geometry.XLine(firstPoint, secondPoint);

		public void Ray(Position3D basePoint, Position3D throughPoint) => _geometry.Ray(basePoint, throughPoint);

		#endregion
	}
}
