/*
 * Grip data for the grip points of an axis, carrying the axis direction along with the grip.
 * Viewport drawing is handed to a default grip drawer over the same grip. The private constructor
 * serves Transform, so a transformed copy keeps the same traits and a transformed direction.
 * DrawArrow paints a filled shape in the shell colour and then outlines two triangles in the edge
 * colour.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;

using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop;
using ICustomGripData = Eldeza.CadViewEntities.ICustomGripData;
using IGiViewportDraw = Eldeza.CadViewEntities.IGiViewportDraw;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;

namespace Eldeza.CadViewDocuments;

public sealed partial class AxisCustomGripData : CustomGripDataBase
{
    private const double ArrowGripSize = 30;

    private readonly Vector3 _axisDirection;
    /// <summary>
    /// Colours and line weight for the arrow shell and edges; copied unchanged into transformed
    /// instances.
    /// </summary>
    private readonly IGripDataTraits _gripDataTraits = DefaultCustomGripDataTraits.Instance;

    /// <summary>
    /// The base receives the negation of isArrowTip, so an arrow-tip grip passes false and any
    /// other grip passes true.
    /// </summary>
    public AxisCustomGripData(InstanceGrip grip, Vector3 axisDirection, bool isArrowTip) : base(grip, !isArrowTip)
    {
        Guard.ThrowIf.Argument.IsNull(grip);

        _axisDirection = axisDirection;
    }

    /// <summary>
    /// Used only by Transform; the grip state goes through the base copy constructor with the same
    /// transformation service.
    /// </summary>
    private AxisCustomGripData(AxisCustomGripData initialGripData, ITransformationService transformationService)
        : base(initialGripData, transformationService)
    {
        _gripDataTraits = initialGripData._gripDataTraits;

        // The direction is transformed as a vector (passed by in), so it follows rotations of the
        // grip rather than being copied as is.
        _axisDirection = transformationService.Transform(in initialGripData._axisDirection);
    }

    public override void GripViewportDraw(
        IGiViewportDraw giViewportDraw,
        ObjectId entityId,
        GripDrawType drawType,
        Position3D? cursorPoint,
        Meter metersInPixel)
    {
        Guard.ThrowIf.Argument.IsNull(giViewportDraw);

        // A fresh DefaultCustomGripData is created on every call, so axis grips look like default
        // grips in the viewport and the axis direction plays no part here.
        new DefaultCustomGripData(Grip).GripViewportDraw(giViewportDraw, entityId, drawType, cursorPoint, metersInPixel);
    }

    private void DrawArrow(
        IGiWorldDraw giWorldDraw,
        IGiWorldGeometry geometry,
        Position3D firstPoint,
        Position3D secondPoint,
        Position3D thirdPoint,
        Position3D fourthPoint,
        Position3D fifthPoint)
    {
        // Two separate trait scopes: the first fills the area, the second draws unfilled outlines,
        // so each pass gets its own colour settings.
        using (var traits = giWorldDraw.SubEntityTraits().NewTraits())
        {
            traits.SetFillType(FillType.Always);
            traits.SetColor(_gripDataTraits.ShellColor);

            // The index list uses firstPoint together with the second and third points and with
            // the fourth and fifth points, giving two faces that share the first point.
            geometry.Shell(
                stackalloc[]
                {
                    firstPoint,
                    secondPoint,
                    thirdPoint,
                    fourthPoint,
                    fifthPoint,
                },
                stackalloc[] { 0, 2, 1, 0, 4, 3 });
        }

        using (var traits = giWorldDraw.SubEntityTraits().NewTraits())
        {
            traits.SetFillType(FillType.Never);
            traits.SetColor(_gripDataTraits.EdgeColor);
            traits.SetLineWeight(_gripDataTraits.LineWeight);

            // Each polyline repeats firstPoint at the end to close its triangle, outlining
            // first-second-third and first-fourth-fifth.
            geometry.Polyline(stackalloc[] { firstPoint, secondPoint, thirdPoint, firstPoint }, Vector3.ZAxis);
            geometry.Polyline(stackalloc[] { firstPoint, fourthPoint, fifthPoint, firstPoint }, Vector3.ZAxis);
        }
    }

    /// <summary>
    /// Returns a new instance rather than changing this one.
    /// </summary>
    public override ICustomGripData Transform(ITransformationService transformationService)
    {
        Guard.ThrowIf.Argument.IsNull(transformationService);

        return new AxisCustomGripData(this, transformationService);
    }
}
