/*
 * Base for custom grip data that holds an InstanceGrip and a viewport-specific-graphics flag. It
 * builds transformed copies of itself and leaves Transform and drawing to derived classes.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

public abstract class CustomGripDataBase : ICustomGripData
{
    protected CustomGripDataBase(InstanceGrip grip, bool isViewportSpecificGraphics)
    {
        Guard.ThrowIf.Argument.IsNull(grip, nameof(grip));
        IsViewportSpecificGraphics = isViewportSpecificGraphics;
        Grip = grip;
    }

    /// <summary>
    /// Builds a transformed copy: the flag is copied and the grip point is moved through
    /// transformationService.
    /// </summary>
    protected CustomGripDataBase(CustomGripDataBase initialGripData, ITransformationService transformationService)
    {
        Guard.ThrowIf.Argument.IsNull(initialGripData, nameof(initialGripData));
        Guard.ThrowIf.Argument.IsNull(transformationService, nameof(transformationService));
        IsViewportSpecificGraphics = initialGripData.IsViewportSpecificGraphics;

        var newGripPoint = transformationService.Transform(initialGripData.GripPoint);
        // The old location is discarded and replaced by the transformed point.
        var grip = initialGripData.Grip;
        // Id, index and mode carry over unchanged, so the copy keeps the identity and mode of the
        // original grip.
        var newGrip = new InstanceGrip(grip.Id, grip.Index, newGripPoint, grip.Mode);
        Grip = newGrip;
    }

    public InstanceGrip Grip { get; }
    /// <summary>
    /// Read from Grip, so it always equals the grip's stored location.
    /// </summary>
    public Position3D GripPoint => Grip.Location;
    public bool IsViewportSpecificGraphics { get; }

    public abstract ICustomGripData Transform(ITransformationService transformationService);

    public abstract void GripWorldDraw(IGiWorldDraw giWorldDraw, ObjectId entityId, GripDrawType drawType, Position3D? cursorPoint, Meter metersInPixel);
    
    public abstract void GripViewportDraw(IGiViewportDraw giViewportDraw, ObjectId entityId, GripDrawType drawType, Position3D? cursorPoint, Meter metersInPixel);
}
