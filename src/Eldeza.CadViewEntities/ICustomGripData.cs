/*
 * One custom grip: its point, its InstanceGrip and whether its graphics are viewport-specific. It
 * draws itself in world or viewport mode for an entity and draw type. Each draw takes an optional
 * cursor point and the meters one pixel spans. Transform returns an ICustomGripData through a
 * transformation service.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public interface ICustomGripData
{
	bool IsViewportSpecificGraphics { get; }
	Position3D GripPoint { get; }
	InstanceGrip Grip { get; }
	ICustomGripData Transform(ITransformationService transformationService);
	void GripWorldDraw(IGiWorldDraw giWorldDraw, ObjectId entityId, GripDrawType drawType, Position3D? cursorPoint, Meter metersInPixel);
	void GripViewportDraw(IGiViewportDraw giViewportDraw, ObjectId entityId, GripDrawType drawType, Position3D? cursorPoint, Meter metersInPixel);
}
