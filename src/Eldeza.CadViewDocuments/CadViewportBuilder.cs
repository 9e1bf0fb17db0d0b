using Eldeza.CadGeometryConverters;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using DefaultViewParameters = Eldeza.ModelsRepository.DefaultFamilyParameters.DefaultViewParameters;

namespace Eldeza.CadViewDocuments;

internal static class CadViewportBuilder
{
    public static CadViewport Build(in ViewProps viewProps, PositiveScalar? dwgScale)
    {
        // Drawing units are divided by the drawing scale; for example a scale of 50 gives a factor
        // of 0.02. A view without a scale takes the default view scale.
        double uniformScale = 1.0 / (dwgScale ?? DefaultViewParameters.DwgScale);

        var frame = new ViewportFrame(
            WorldToEyeTransformation: viewProps.WorldToEye.ToMatrix(uniformScale),
            LowerLeftDcCorner: viewProps.VpLowerLeft.ToPosition(uniformScale),
            UpperRightDcCorner: viewProps.VpUpperRight.ToPosition(uniformScale));

        // The pixel size comes from the size of a pixel in the unit square, not from the screen
        // size.
        ViewportGeometry geometry = new(frame, viewProps.PixelInUnitSquare.ToPixelSize());

        return new CadViewport(viewProps.ViewPortId, geometry);
    }
}
