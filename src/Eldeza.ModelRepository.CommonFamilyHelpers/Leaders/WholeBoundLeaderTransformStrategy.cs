/*
 * Implements the WholeLeader variant of ILeaderTransformStrategy. Besides the binding kind, it
 * meets the interface with two explicit members that forward their arguments unchanged to the
 * class's own GetGlobalLeaderPositions and ConvertGlobalLeaderPositionsToPositionsProperties
 * methods, passing every matrix by readonly reference.
 */
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Prisarix.Common.ValueObjects.Common;

using Eldeza.Core.Container;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;


using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed partial class WholeBoundLeaderTransformStrategy :
        ILeaderTransformStrategy
    {
        /// <summary>
        /// This strategy is picked for leaders whose position binding kind is WholeLeader.
        /// </summary>
        public LeaderPositionBindingKind LeaderPositionBindingKind => LeaderPositionBindingKind.WholeLeader;

        /// <summary>
        /// Interface entry for computing global positions; all four arguments are passed on in the
        /// order received, and the class method's result is returned unchanged.
        /// </summary>
        LeaderPositionParameters ILeaderTransformStrategy.
            GetGlobalLeaderPositions(
            ILeaderBase leader,
            in TransformationMatrixStruct boundInstanceTransformation,
            in TransformationMatrixStruct worldTransformation,
            in TransformationMatrixStruct cameraTransformation)
        => GetGlobalLeaderPositions(
            leader,
            in boundInstanceTransformation,
            in worldTransformation,
            in cameraTransformation);

        /// <summary>
        /// Interface entry for the reverse conversion; only the bound-instance and camera matrices
        /// are passed, because this interface method has no world transformation.
        /// </summary>
        LeaderFamilyPositionProperties ILeaderTransformStrategy.
            ConvertGlobalLeaderPositionsToPositionsProperties(
            in LeaderPositionParameters globalPositionParameters,
            in TransformationMatrixStruct boundInstanceTransformation,
            in TransformationMatrixStruct cameraTransformation)
        => ConvertGlobalLeaderPositionsToPositionsProperties(
            in globalPositionParameters,
            in boundInstanceTransformation,
            in cameraTransformation);
    }
}
