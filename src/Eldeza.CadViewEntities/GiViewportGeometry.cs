/*
 * Viewport geometry built on GiGeometry with the CAD geometry and scale; the explicit interface
 * push forwards the matrix to the PushModelTransform available on this class.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

internal sealed class GiViewportGeometry : GiGeometry, IGiViewportGeometry
{
    public GiViewportGeometry(Prisarix.CadInterop.Objects.Primitives.IGiGeometry geometry, PositiveScalar scale)
        : base(geometry, scale)
    {
        Guard.ThrowIf.Argument.IsNull(geometry);
    }

    void IGiGeometry.PushModelTransform(in TransformationMatrixStruct matrix)
    {
        PushModelTransform(matrix);
    }
}
