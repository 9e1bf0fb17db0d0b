/*
 * Draws a grip marker for a clip edge as a filled rectangle with an outline, turned so that its
 * long side follows the edge as seen in the current viewport. The constructor stores the edge
 * direction. Transform builds a copy through the private constructor and maps the direction
 * through the same transformation service. GripViewportDraw moves the model origin to the grip
 * point and then into the view plane. It projects the edge into that plane, builds four corners
 * and draws the fill first and the outline second. World drawing does nothing.
 */
#nullable enable

using Eldeza.CadViewEntities;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;

using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects.Primitives;

using Prisarix.Common.InternationalSystemOfUnits;

using Prisarix.Common.ValueObjects.Common;

using System;

using Vector4 = System.Numerics.Vector4;
using ICustomGripData = Eldeza.CadViewEntities.ICustomGripData;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiViewportDraw = Eldeza.CadViewEntities.IGiViewportDraw;
using IGiViewportGeometry = Eldeza.CadViewEntities.IGiViewportGeometry;
using GiSubEntityTraitsCookie = Eldeza.CadViewEntities.GiSubEntityTraitsCookie;

namespace Eldeza.CadViewDocuments
{
	/// <summary>
	/// Represents custom grip data for clip view reference's edge.
	/// </summary>
	public sealed class ClipEdgeCustomGripData : CustomGripDataBase
	{
		/// <summary>
		/// Shared traits that supply the shell color, the outline color and the line weight.
		/// </summary>
		private static readonly IGripDataTraits GripDataTraits = DefaultCustomGripDataTraits.Instance;

		/// <summary>
		/// Edge direction in world coordinates. It may be unnormalized or zero.
		/// </summary>
		private readonly Vector3 _edgeDirection;

		/// <summary>
		/// Initializes a new instance of the <see cref="ClipEdgeCustomGripData"/> class.
		/// </summary>
		public ClipEdgeCustomGripData(InstanceGrip grip, Vector3 edgeDirection) :base(grip, true)
		{
			Guard.ThrowIf.Argument.IsNull(grip, nameof(grip));
			_edgeDirection = edgeDirection;
		}

		private ClipEdgeCustomGripData(ClipEdgeCustomGripData initialGripData, ITransformationService transformationService)
			: base(initialGripData, transformationService)
		{
			_edgeDirection = transformationService.Transform(in initialGripData._edgeDirection);
		}

		/// <summary>
		/// Left empty because the marker depends on the view direction and the pixel size, which
		/// only viewport drawing provides.
		/// </summary>
		public override void GripWorldDraw(IGiWorldDraw giWorldDraw, ObjectId entityId, GripDrawType drawType, Position3D? cursorPoint, Meter metersInPixel)
		{
		}

		public override void GripViewportDraw(IGiViewportDraw giViewportDraw, ObjectId entityId, GripDrawType drawType, Position3D? cursorPoint, Meter metersInPixel)
		{
			Guard.ThrowIf.Argument.IsNull(giViewportDraw, nameof(giViewportDraw));
			IGiViewportGeometry viewportGeometry = giViewportDraw.ViewportGeometry();

			Vector3 viewDirection = giViewportDraw.Viewport().ViewDirection();
			TransformationMatrixStruct viewPlaneToWorld = viewDirection.PlaneToWorld();

			// Required to replace grip pattern translation with model translation explicitly
			TransformationMatrixStruct worldToGripCenter = TransformationMatrixStruct.Identity.WithTranslation(GripPoint);
			using PushModelTransformationCookie pushModelWorldToGripCenter = viewportGeometry.UsingModelTransform(in worldToGripCenter);

			// Required to be able to rotate the sides of footprint of a grip in plan view
			using PushModelTransformationCookie pushModelViewPlaneToWorld = viewportGeometry.UsingModelTransform(in viewPlaneToWorld);

			// View plane X axis coordinates of edge direction
			Vector3 axisInViewPlane = GetAxisInViewPlane(in viewPlaneToWorld);

			// Half the marker's length is 10 pixels, and half its width is 5 pixels. For example,
			// at 0.01 m per pixel, footprintSide is 0.1 and acrossEdgeDelta is 0.05, which gives a
			// 0.2 by 0.1 rectangle.
			Meter footprintSide = 20 * metersInPixel / 2;
			Meter acrossEdgeDelta = footprintSide / 2;

			// The corners run in order around the rectangle: (+along,+across), (+along,-across),
			// (-along,-across), (-along,+across).
			Position3D basePoint = GetCorner(axisInViewPlane, footprintSide, acrossEdgeDelta);
			Position3D xPoint = GetCorner(axisInViewPlane, footprintSide, -acrossEdgeDelta);
			Position3D xyPoint = GetCorner(axisInViewPlane, -footprintSide, -acrossEdgeDelta);
			Position3D yPoint = GetCorner(axisInViewPlane, -footprintSide, acrossEdgeDelta);

			using (GiSubEntityTraitsCookie subEntityTraitsCookie = giViewportDraw.SubEntityTraits().NewTraits())
			{
				subEntityTraitsCookie.SetFillType(FillType.Always);
				subEntityTraitsCookie.SetColor(GripDataTraits.ShellColor);
				// The two triangles 0-1-2 and 0-2-3 fill the quad.
				viewportGeometry.Shell(
				[
					basePoint,
					xPoint,
					xyPoint,
					yPoint
				],
				[
					0, 1, 2,
					0, 2, 3
				]);
			}
			using (GiSubEntityTraitsCookie subEntityTraitsCookie = giViewportDraw.SubEntityTraits().NewTraits())
			{
				subEntityTraitsCookie.SetFillType(FillType.Never);
				subEntityTraitsCookie.SetLineWeight(GripDataTraits.LineWeight);
				subEntityTraitsCookie.SetColor(GripDataTraits.EdgeColor);
				// The outline repeats basePoint to close the loop. Its normal is the Z axis of the
				// pushed view-plane space.
				viewportGeometry.Polyline(
				[
					basePoint,
					xPoint,
					xyPoint,
					yPoint,
					basePoint
				],
				Vector3.ZAxis);
			}
		}

		public override ICustomGripData Transform(ITransformationService transformationService)
		{
			Guard.ThrowIf.Argument.IsNull(transformationService, nameof(transformationService));
			return new ClipEdgeCustomGripData(this, transformationService);
		}

		/// <summary>
		/// Projects the normalized edge onto the view plane axes and renormalizes the result. If
		/// the projection is shorter than 1e-5, the edge runs along the view direction and the X
		/// axis is used instead. For example, a vertical edge seen from above projects to (0,0).
		/// </summary>
		private Vector3 GetAxisInViewPlane(in TransformationMatrixStruct viewPlaneToWorld)
		{
			Vector3 edgeDirectionNormalized = Vector3GeometryExtensions.NormalizeIfNotZero(in _edgeDirection);
			double xComponent = edgeDirectionNormalized.DotProduct(viewPlaneToWorld.XAxis());
			double yComponent = edgeDirectionNormalized.DotProduct(viewPlaneToWorld.YAxis());
			double modulus = Math.Sqrt(xComponent * xComponent + yComponent * yComponent);
			if (modulus >= 1e-5)
			{
				return new Vector3(xComponent / modulus, yComponent / modulus, 0.0);
			}

			return Vector3.XAxis;
		}

		/// <summary>
		/// Rotates the local (along, across) offset by the unit axis within the view plane. With
		/// axis (0,1), along 0.1 and across 0.05, the corner is (-0.05, 0.1, 0).
		/// </summary>
		private static Position3D GetCorner(Vector3 axis, Meter along, Meter across)
		{
			return new Position3D(along * axis.X - across * axis.Y, along * axis.Y + across * axis.X, Meter.Zero);
		}
	}
}
