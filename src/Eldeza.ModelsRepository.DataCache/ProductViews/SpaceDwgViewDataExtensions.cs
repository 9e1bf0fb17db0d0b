/*
 * Null-tolerant readers for space DWG view data that substitute default leader or view lengths, or
 * the identity matrix, when the data or its nested matrix is missing.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;
using DefaultLeaderParameters = Eldeza.ModelsRepository.DefaultFamilyParameters.DefaultLeaderParameters;
using DefaultViewParameters = Eldeza.ModelsRepository.DefaultFamilyParameters.DefaultViewParameters;

namespace Eldeza.ModelsRepository.DataCache.ProductViews
{
    public static class SpaceDwgViewDataExtensions
    {
        public static Length GetLeaderExtensionLineElementLength(this ISpaceDwgViewData? data)
        {
            // The extension-line fallback comes from the default leader parameters, while the
            // arrow-length fallback below comes from the default view parameters.
            return data?.LeaderExtensionLineElementLength ?? DefaultLeaderParameters.Length;
        }
        
        public static Length GetLeaderArrowLength(this ISpaceDwgViewData? data)
        {
            return data?.LeaderArrowLength ?? DefaultViewParameters.LeaderArrowLength;
        }

        public static TransformationMatrixStruct GetProjectionTransformationMatrix(this ISpaceDwgViewData? data)
        {
            // Two kinds of null fall back to identity: missing data, or data without a projection
            // matrix, for example a space view built without isometric parameters.
            return data?.ProjectionTransformationMatrix?.Matrix ?? TransformationMatrixStruct.Identity;
        }
    }
}
