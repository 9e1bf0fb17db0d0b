/*
 * Gives ConcurrentLeaderTransformationHelper explicit members for
 * IConcurrentLeaderTransformationHelper.ConvertGlobalLeaderPositionsToPositionsProperties and
 * IConcurrentLeaderGlobalPositionProvider.GetGlobalPositions. Each passes its arguments unchanged
 * to the class's own method of the same name.
 */
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Core.Container;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.BIM.ValueObjects;
using Prisarix.Common.InternationalSystemOfUnits;

using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentLeaderTransformationHelper : 
        IConcurrentLeaderTransformationHelper
    {

        /// <summary>
        /// Unlike the per-strategy interface, this conversion takes the binding kind as an argument
        /// and passes it on unchanged, together with the positions and the two matrices.
        /// </summary>
        LeaderFamilyPositionProperties IConcurrentLeaderTransformationHelper.ConvertGlobalLeaderPositionsToPositionsProperties(LeaderPositionBindingKind leaderPositionBindingKind, in LeaderPositionParameters globalPositionParameters, in TransformationMatrixStruct boundInstanceTransformation, in TransformationMatrixStruct cameraTransformation)
        => ConvertGlobalLeaderPositionsToPositionsProperties(
            leaderPositionBindingKind,
            in globalPositionParameters,
            in boundInstanceTransformation,
           in cameraTransformation);

        /// <summary>
        /// Explicit implementation of the provider interface; the simple-name call inside resolves
        /// to the class member, not back to this one.
        /// </summary>
        LeaderPositionParameters IConcurrentLeaderGlobalPositionProvider.GetGlobalPositions(
            ILeaderBase leader, 
            in TransformationMatrixStruct boundInstanceTransformation, 
            in TransformationMatrixStruct worldTransformation, 
            in TransformationMatrixStruct cameraTransformation)
        => GetGlobalPositions(
            leader, in boundInstanceTransformation,
            in worldTransformation, in cameraTransformation);
    }
}
