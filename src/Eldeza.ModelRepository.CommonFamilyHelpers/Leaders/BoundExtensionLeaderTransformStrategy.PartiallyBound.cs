/*
 * Supplies the PartiallyBound variant of a leader transform strategy: it reports
 * LeaderPositionBindingKind.PartiallyBound and meets ILeaderTransformStrategy through explicit
 * interface members that forward every argument unchanged to the class's own methods of the same
 * names. The matrices travel as in parameters, so each hop passes them by readonly reference.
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

using LeaderBase = Eldeza.ModelsRepository.BasicData.Leaders.LeaderBase;

using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;

namespace Eldeza.ModelRepository.CommonFamilyHelpers.Leaders
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed partial class BoundExtensionLeaderTransformStrategy : ILeaderTransformStrategy
    {
        /// <summary>
        /// Every instance reports PartiallyBound, whatever leader it later handles.
        /// </summary>
        public LeaderPositionBindingKind LeaderPositionBindingKind =>
            LeaderPositionBindingKind.PartiallyBound;

        /// <summary>
        /// This member is reachable only through an ILeaderTransformStrategy reference. The
        /// simple-name call in its body resolves to the class member, not back to this explicit
        /// member, so it does not recurse.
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
        /// The conversion back from global positions is forwarded the same way, and it takes no
        /// worldTransformation.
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
