/*
 * Draws the standard grip as a filled square with an outline, centred on the grip point. It draws
 * only in the viewport pass; the world-draw override does nothing. The square's side is GripSize
 * times the meters-per-pixel value the caller supplies, so its size on screen stays the same. Fill
 * colour, outline colour and line weight come from a traits object, which is the shared default
 * instance unless one is passed in. Transform returns a new instance built from the transformed
 * base data that keeps the same traits.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Стандартный grip объект MC.
/// </summary>
public sealed class DefaultCustomGripData : CustomGripDataBase
{
    /// <summary>
    /// Размер внутренней сферы грипа.
    /// </summary>
    public const double GripSize = 20;

    /// <summary>
    /// Стили отрисовки грипа.
    /// </summary>
    private readonly IGripDataTraits _gripDataTraits;

    /// <inheritdoc cref="DefaultCustomGripData"/>
    public DefaultCustomGripData(InstanceGrip grip)
        : this(grip, DefaultCustomGripDataTraits.Instance)
    {
        Guard.ThrowIf.Argument.IsNull(grip);
    }

    /// <inheritdoc cref="DefaultCustomGripData"/>
    public DefaultCustomGripData(InstanceGrip grip, IGripDataTraits gripDataTraits)
        : base(grip, true)
    {
        Guard.ThrowIf.Argument.IsNull(grip);
        Guard.ThrowIf.Argument.IsNull(gripDataTraits);
        _gripDataTraits = gripDataTraits;
    }

    /// <inheritdoc cref="DefaultCustomGripData"/>
    private DefaultCustomGripData(DefaultCustomGripData initialGripData, ITransformationService transformationService)
        : base(initialGripData, transformationService)
    {
        // The traits object is shared by reference with the grip it was transformed from.
        _gripDataTraits = initialGripData._gripDataTraits;
    }

    /// <inheritdoc cref="Eldeza.CadViewEntities.ICustomGripData.GripWorldDraw"/>
    public override void GripWorldDraw(
        IGiWorldDraw giWorldDraw,
        ObjectId entityId,
        GripDrawType drawType,
        Position3D? cursorPoint,
        Meter metersInPixel)
    {
    }

    /// <inheritdoc cref="Eldeza.CadViewEntities.ICustomGripData.GripViewportDraw"/>
    public override void GripViewportDraw(
        IGiViewportDraw giViewportDraw,
        ObjectId entityId,
        GripDrawType drawType,
        Position3D? cursorPoint,
        Meter metersInPixel)
    {
        Guard.ThrowIf.Argument.IsNull(giViewportDraw);

        var viewportGeometry = giViewportDraw.ViewportGeometry();
        var viewport = giViewportDraw.Viewport();

        var gripPoint = GripPoint;
        // The matrix keeps the unit axes and moves the origin to the grip point, so the corners
        // below can be given relative to the grip.
        var gripAxes = (TransformationMatrixStruct)new TransformationMatrix(
            in gripPoint,
            in Vector3.XAxis,
            in Vector3.YAxis,
            in Vector3.ZAxis);
        // Both transform scopes stay open until the method returns, so the shell and the polyline
        // are both drawn under them; they are undone in reverse order on exit.
        using var moveToGripPointTransformation = viewportGeometry.UsingModelTransform(in gripAxes);
        var viewDirection = viewport.ViewDirection();
        using var moveToViewDirectionTransformation =
            viewportGeometry.UsingModelTransform(in viewDirection);

        // For example, metersInPixel 0.0002 gives a side of 20 * 0.0002 = 0.004, so each half-side
        // is 0.002.
        var gripGeometryNull = GripSize * metersInPixel;
        var gripSize = gripGeometryNull / 2;

        // The corners run (+,+), (+,-), (-,-), (-,+) in the Z = 0 plane; the shell indices and the
        // outline both depend on this order.
        var point1 = new Position3D(gripSize, gripSize, Meter.Zero);
        var point2 = new Position3D(gripSize, -gripSize, Meter.Zero);
        var point3 = new Position3D(-gripSize, -gripSize, Meter.Zero);
        var point4 = new Position3D(-gripSize, gripSize, Meter.Zero);

        // Each using block sets fill, colour and line weight only for the geometry drawn inside
        // it.
        using (var traits = giViewportDraw.SubEntityTraits().NewTraits())
        {
            traits.SetFillType(FillType.Always);
            traits.SetColor(_gripDataTraits.ShellColor);
            // The index list groups the corners as 0-1-2 and 0-2-3, covering the square in two
            // pieces that share the diagonal from point1 to point3.
            viewportGeometry.Shell([point1, point2, point3, point4], [0, 1, 2, 0, 2, 3]);
        }

        using (var traits = giViewportDraw.SubEntityTraits().NewTraits())
        {
            traits.SetFillType(FillType.Never);
            traits.SetLineWeight(_gripDataTraits.LineWeight);
            traits.SetColor(_gripDataTraits.EdgeColor);
            // Repeating point1 at the end closes the outline; fill is turned off so only the edge
            // is drawn over the shell.
            viewportGeometry.Polyline([point1, point2, point3, point4, point1], Vector3.ZAxis);
        }
    }

    /// <inheritdoc cref="Transform"/>
    public override ICustomGripData Transform(ITransformationService transformationService)
    {
        // The new instance is built from this one plus the transformation, leaving this grip
        // unchanged.
        Guard.ThrowIf.Argument.IsNull(transformationService);
        return new DefaultCustomGripData(this, transformationService);
    }
}
