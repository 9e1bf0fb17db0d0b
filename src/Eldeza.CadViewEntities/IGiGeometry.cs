/*
 * Drawing surface expressed in this library's value types, where lengths, angles and distances
 * carry units. Model transforms are pushed and popped around drawing, and clip boundaries are
 * scoped through IDisposable. Primitives range from circles and arcs to shells, text and infinite
 * lines, and most have both list and span overloads.
 */
using System;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public interface IGiGeometry
{
	TransformationMatrixStruct GetModelToWorldTransform();
	TransformationMatrixStruct GetWorldToModelTransform();
	void PushModelTransform(Vector3 normal);
	/// <summary>
	/// Pair each push with a PopModelTransform, just as the clip methods pair theirs through
	/// disposal.
	/// </summary>
	void PushModelTransform(in TransformationMatrixStruct matrix);
	void PopModelTransform();
	/// <summary>
	/// Wrap the returned object in a using block so that Dispose runs even if drawing throws.
	/// </summary>
	IDisposable PushPlanarClipBoundaryScoped(BoundingBox3D clipBox);
	/// <summary>
	/// The prism is the base contour extended between minZ and maxZ, in meters.
	/// </summary>
	IDisposable PushPrismClipBoundaryScoped(ReadOnlyList<Position3D> baseContour, Meter minZ, Meter maxZ);

	void Circle(Position3D center, Length radius, Vector3 normal);
	/// <summary>
	/// The circle must pass through all three points, so collinear points define no circle.
	/// </summary>
	void Circle(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint);
	void CircularArc(Position3D center, Length radius, Vector3 normal, Vector3 startVector, Angle sweepAngle, ArcType arcType);
	void CircularArc(Position3D firstPoint, Position3D secondPoint, Position3D thirdPoint, ArcType arcType);
	void Polyline(IReadOnlyList<Position3D> vertices, Vector3 normal);
	void Polyline(ReadOnlySpan<Position3D> vertices, Vector3 normal);
	void Line(Position3D start, Position3D end, Vector3 normal);
	void WorldLine(Position3D first, Position3D second);
	void Polygon(IReadOnlyList<Position3D> vertices);
	void Polygon(ReadOnlySpan<Position3D> vertices);
	void Shell(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> indices);
	void Shell(ReadOnlySpan<Position3D> vertices, ReadOnlySpan<int> indices);
	/// <summary>
	/// This mixed overload lets span vertices pair with list indices without converting either one.
	/// </summary>
	void Shell(ReadOnlySpan<Position3D> vertices, IReadOnlyList<int> indices);
	void Text(Position3D position, Vector3 normal, Vector3 direction, Length height, Distance width, double oblique, string text);
	/// <summary>
	/// An XLine is infinite both ways through the two points; a Ray starts at basePoint and runs
	/// through throughPoint.
	/// </summary>
	void XLine(Position3D firstPoint, Position3D secondPoint);
	void Ray(Position3D basePoint, Position3D throughPoint);
}
