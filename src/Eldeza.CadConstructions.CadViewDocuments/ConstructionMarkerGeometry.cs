/*
 * Draws a construction marker as three coloured arrows for the X, Y and Z axes, each 0.01 m long
 * with a 0.002 m head. DrawAxes is the entry point and draws the axes in the order X, Y, Z.
 * DrawAxis builds one arrow along its local Z, then pushes a model transform built from the
 * direction vector, so the same arrow geometry is reused for every axis. The caller pushes its own
 * transform on the same geometry first, so the arrows start at the marker's origin.
 */
using System.Collections.Generic;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;

namespace Eldeza.CadConstructions.CadViewDocuments;

internal static class ConstructionMarkerGeometry
{
	public static readonly Meter AxisLengthOnPaper = ValueObjectsAccess.Meter.FromMeter(0.01);

	private static readonly Meter ArrowLengthOnPaper = ValueObjectsAccess.Meter.FromMeter(0.002);

	private static readonly Color XAxisColor = new(0xFF, 0x00, 0x00, ColorMode.ByColor);

	private static readonly Color YAxisColor = new(0x00, 0xFF, 0x00, ColorMode.ByColor);

	private static readonly Color ZAxisColor = new(0x00, 0x00, 0xFF, ColorMode.ByColor);

	/// <summary>
	/// These are indices into arrowVertices, and both triangles share the tip vertex 0: (0,2,1)
	/// lies in the XZ plane and (0,4,3) in the YZ plane, so the head is two crossed fins rather
	/// than a closed cone.
	/// </summary>
	private static readonly IReadOnlyList<int> ArrowFaces =
		new[]
		{
			0, 2, 1,
			0, 4, 3,
		};

	public static void DrawAxes(IGiWorldDraw worldDraw, IGiWorldGeometry geometry)
	{
		Guard.ThrowIf.Argument.IsNull(worldDraw);
		Guard.ThrowIf.Argument.IsNull(geometry);

		DrawAxis(worldDraw, geometry, Vector3.XAxis, XAxisColor);
		DrawAxis(worldDraw, geometry, Vector3.YAxis, YAxisColor);
		DrawAxis(worldDraw, geometry, Vector3.ZAxis, ZAxisColor);
	}

	private static void DrawAxis(IGiWorldDraw worldDraw, IGiWorldGeometry geometry, Vector3 direction, Color color)
	{
		// Worked example: the half size is 0.001 m and the shaft 0.008 m, so the tip sits at z =
		// 0.01 m and the four base points at z = 0.008 m, each 0.001 m off the axis in ±X or ±Y.
		var arrowHalfSize = ArrowLengthOnPaper / 2;
		var shaftLength = AxisLengthOnPaper - ArrowLengthOnPaper;
		var p0 = new Position3D(Meter.Zero, Meter.Zero, AxisLengthOnPaper);
		var p1 = new Position3D(-arrowHalfSize, Meter.Zero, shaftLength);
		var p2 = new Position3D(arrowHalfSize, Meter.Zero, shaftLength);
		var p3 = new Position3D(Meter.Zero, -arrowHalfSize, shaftLength);
		var p4 = new Position3D(Meter.Zero, arrowHalfSize, shaftLength);

		var arrowVertices = new[]
		{
			p0,
			p1,
			p2,
			p3,
			p4,
		};

		// Each outline closes back on p0 and lies in one fin's plane; the vector passed with it to
		// Polyline is perpendicular to that plane.
		var arrowXPositiveOutline = new[] { p0, p2, p1, p0 };
		var arrowYPositiveOutline = new[] { p0, p3, p4, p0 };

		// Disposed when the method returns, so the direction transform covers both the filled head
		// and the outlines and does not carry over into the next axis.
		using var _ = geometry.UsingModelTransform(direction);

		using (var traits = worldDraw.SubEntityTraits().NewTraits())
		{
			// The filled pass draws the head fins; the second, unfilled pass draws the shaft from
			// the origin and the fin edges in the same colour.
			traits.SetFillType(FillType.Always);
			traits.SetColor(color);
			geometry.Shell(arrowVertices, ArrowFaces);
		}

		using (var traits = worldDraw.SubEntityTraits().NewTraits())
		{
			traits.SetFillType(FillType.Never);
			traits.SetColor(color);
			geometry.Line(Position3D.Zero, p0, Vector3.XAxis);
			geometry.Polyline(arrowXPositiveOutline, Vector3.YAxis);
			geometry.Polyline(arrowYPositiveOutline, Vector3.XAxis);
		}
	}
}
