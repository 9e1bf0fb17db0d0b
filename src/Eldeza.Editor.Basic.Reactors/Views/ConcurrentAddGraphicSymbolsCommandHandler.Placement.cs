using Eldeza.Geometry;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.Views;

/// <summary>
/// Where a new element symbol stands: at the element's axis origin.
/// </summary>
internal sealed partial class ConcurrentAddGraphicSymbolsCommandHandler
{
    /// <summary>
    /// The element's transformation moved to its axis origin; in a view projected along a principal
    /// axis (the plan, the elevations) its normal turned to global Z, as symbols of such views lie.
    /// </summary>
    private static TransformationMatrix GetAxisOriginTransformation(in Position3D axisOrigin,
        in TransformationMatrixStruct productInstanceTransformation, in TransformationMatrixStruct projectionTransformation)
    {
        var originTransformation = productInstanceTransformation.WithTranslation(productInstanceTransformation.Transform(in axisOrigin));
        var projectionNormal = projectionTransformation.Inverse().ZAxis();
        if (!IsNormalOfOrthogonalProjection(in projectionNormal))
        {
            return originTransformation;
        }

        return originTransformation.GetNormalAlignedTransformation(Vector3.ZAxis);
    }
}
