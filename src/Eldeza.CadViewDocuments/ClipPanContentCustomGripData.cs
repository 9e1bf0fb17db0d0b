/*
 * Draws a grip only in the viewport, shaped as a filled plus sign with an outline, sized in screen
 * pixels. GripViewportDraw moves the local origin to the grip point and applies the viewport's
 * view direction. It then converts the pixel constants to meters with metersInPixel, fills two
 * crossing rectangles with DrawBar and outlines their union with DrawSilhouette. Transform builds
 * a new instance from this one and leaves this one unchanged.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.CadInterop;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using System;
using ICustomGripData = Eldeza.CadViewEntities.ICustomGripData;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiViewportDraw = Eldeza.CadViewEntities.IGiViewportDraw;
using IGiViewportGeometry = Eldeza.CadViewEntities.IGiViewportGeometry;
using IGiViewport = Eldeza.CadViewEntities.IGiViewport;
using GiSubEntityTraitsCookie = Eldeza.CadViewEntities.GiSubEntityTraitsCookie;

namespace Eldeza.CadViewDocuments;

public sealed class ClipPanContentCustomGripData : CustomGripDataBase
{
	/// <summary>
	/// Arm-to-arm length of the cross in pixels; GripViewportDraw halves it and multiplies by
	/// metersInPixel, as it also does for CrossBarThickness.
	/// </summary>
	private const double CrossGripSize = 36d;

	private const double CrossBarThickness = 7d;

	private static readonly IGripDataTraits GripDataTraits = DefaultCustomGripDataTraits.Instance;

	/// <summary>
	/// The base is told the graphics are viewport specific. This matches GripWorldDraw drawing
	/// nothing and the cross being sized per viewport from metersInPixel.
	/// </summary>
	public ClipPanContentCustomGripData(InstanceGrip grip)
		: base(grip, isViewportSpecificGraphics: true)
	{
		Guard.ThrowIf.Argument.IsNull(grip, "grip");
	}

	private ClipPanContentCustomGripData(ClipPanContentCustomGripData initialGripData, ITransformationService transformationService)
		: base(initialGripData, transformationService)
	{
	}

	public override void GripWorldDraw(IGiWorldDraw giWorldDraw, ObjectId entityId, GripDrawType drawType, Position3D? cursorPoint, Meter metersInPixel)
	{
	}

	public override void GripViewportDraw(IGiViewportDraw giViewportDraw, ObjectId entityId, GripDrawType drawType, Position3D? cursorPoint, Meter metersInPixel)
	{
		Guard.ThrowIf.Argument.IsNull(giViewportDraw, "giViewportDraw");
		IGiViewportGeometry giViewportGeometry = giViewportDraw.ViewportGeometry();
		IGiViewport giViewport = giViewportDraw.Viewport();
		// Both pushed transforms stay active until the method returns, because using declarations
		// dispose only at the end of scope. So every shape below sits at the grip point and is
		// oriented by the view direction.
		Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct transformationMatrixStruct = Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct.Identity.WithTranslation(base.GripPoint);
		using PushModelTransformationCookie outerTransform = giViewportGeometry.UsingModelTransform(in transformationMatrixStruct);
		using PushModelTransformationCookie pushModelTransformationCookie = giViewportGeometry.UsingModelTransform(giViewport.ViewDirection());
		// With metersInPixel 0.01 m, halfWidth is 36 × 0.01 / 2 = 0.18 m and halfHeight is 7 ×
		// 0.01 / 2 = 0.035 m, so the cross stays 36 by 7 pixels at any zoom.
		Meter halfWidth = CrossGripSize * metersInPixel / 2d;
		Meter halfHeight = CrossBarThickness * metersInPixel / 2d;
		using (GiSubEntityTraitsCookie giSubEntityTraitsCookie = giViewportDraw.SubEntityTraits().NewTraits())
		{
			giSubEntityTraitsCookie.SetFillType(FillType.Always);
			giSubEntityTraitsCookie.SetColor(GripDataTraits.ShellColor);
			// This call fills the horizontal bar; the next swaps the half sizes to fill the
			// vertical one, and the two overlap in a center square to form the plus.
			DrawBar(giViewportGeometry, halfWidth, halfHeight);
			DrawBar(giViewportGeometry, halfHeight, halfWidth);
		}
		using GiSubEntityTraitsCookie giSubEntityTraitsCookie2 = giViewportDraw.SubEntityTraits().NewTraits();
		// Fill is off so the polyline shows only as an edge, drawn over the filled bars with its
		// own color and weight.
		giSubEntityTraitsCookie2.SetFillType(FillType.Never);
		giSubEntityTraitsCookie2.SetLineWeight(GripDataTraits.LineWeight);
		giSubEntityTraitsCookie2.SetColor(GripDataTraits.EdgeColor);
		DrawSilhouette(giViewportGeometry, halfWidth, halfHeight);
	}

	public override ICustomGripData Transform(ITransformationService transformationService)
	{
		Guard.ThrowIf.Argument.IsNull(transformationService, "transformationService");
		return new ClipPanContentCustomGripData(this, transformationService);
	}

	/// <summary>
	/// Fills one rectangle centered on the local origin in the z = 0 plane, spanning ±halfWidth
	/// along x and ±halfHeight along y.
	/// </summary>
	private unsafe static void DrawBar(IGiViewportGeometry geometry, Meter halfWidth, Meter halfHeight)
	{
		IGiViewportGeometry giViewportGeometry = geometry;
		Span<Position3D> span = stackalloc Position3D[4]
		{
			new Position3D(halfWidth, halfHeight, Meter.Zero),
			new Position3D(halfWidth, -halfHeight, Meter.Zero),
			new Position3D(-halfWidth, -halfHeight, Meter.Zero),
			new Position3D(-halfWidth, halfHeight, Meter.Zero)
		};
		ReadOnlySpan<Position3D> vertexList = span;
		// Two triangles, 0-1-2 and 0-2-3, split the rectangle along the diagonal from vertex 0 to
		// vertex 2.
		Span<int> span2 = stackalloc int[6] { 0, 1, 2, 0, 2, 3 };
		ReadOnlySpan<int> faceList = span2;
		giViewportGeometry.Shell(vertexList, faceList);
	}

	/// <summary>
	/// Traces the plus sign's outer outline as 12 corners, starting at the top corner of the right
	/// arm's tip and running counterclockwise. The thirteenth point repeats the first to close the
	/// loop.
	/// </summary>
	private unsafe static void DrawSilhouette(IGiViewportGeometry geometry, Meter halfLength, Meter halfThickness)
	{
		Position3D first = new Position3D(halfLength, halfThickness, Meter.Zero);
		IGiViewportGeometry giViewportGeometry = geometry;
		Span<Position3D> span = stackalloc Position3D[13]
		{
			first,
			new Position3D(halfThickness, halfThickness, Meter.Zero),
			new Position3D(halfThickness, halfLength, Meter.Zero),
			new Position3D(-halfThickness, halfLength, Meter.Zero),
			new Position3D(-halfThickness, halfThickness, Meter.Zero),
			new Position3D(-halfLength, halfThickness, Meter.Zero),
			new Position3D(-halfLength, -halfThickness, Meter.Zero),
			new Position3D(-halfThickness, -halfThickness, Meter.Zero),
			new Position3D(-halfThickness, -halfLength, Meter.Zero),
			new Position3D(halfThickness, -halfLength, Meter.Zero),
			new Position3D(halfThickness, -halfThickness, Meter.Zero),
			new Position3D(halfLength, -halfThickness, Meter.Zero),
			first
		};
		ReadOnlySpan<Position3D> points = span;
		giViewportGeometry.Polyline(points, Vector3.ZAxis);
	}
}
