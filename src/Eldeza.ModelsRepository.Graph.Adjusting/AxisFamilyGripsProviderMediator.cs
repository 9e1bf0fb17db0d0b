/*
 * Routes grip requests for axes to the IAxisFamilyGripProvider that handles the axis's trace
 * segment interpolation. The constructor builds the lookup from the injected providers once. Each
 * override then reads the axis, uses its TraceSegmentInterpolation as the key, and forwards the
 * call unchanged to the matching provider. The read access passed to the move overrides is not
 * forwarded.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
using System.Linq;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.Graph.Adjusting
{
    [GripPointProvider]
    sealed class AxisFamilyGripsProviderMediator : GripPointProvider<IAxis>
    {
        private readonly IReadOnlyDictionary<TraceSegmentInterpolation, IAxisFamilyGripProvider> _axisFamilyGripProviders;

        public AxisFamilyGripsProviderMediator(IReadOnlyList<IAxisFamilyGripProvider> axisFamilyGripProviders)
        {
            Guard.ThrowIf.Argument.IsNull(axisFamilyGripProviders);

            // ToDictionary throws if two providers report the same interpolation, so each
            // interpolation may have only one provider.
            _axisFamilyGripProviders =
                axisFamilyGripProviders.ToDictionary(a => a.TraceSegmentInterpolation);
        }

        protected override GripGroup GetGripGroup(IAxis axis, out IReadOnlyList<FamilyId> dependencies)
        {
            Guard.ThrowIf.Argument.IsNull(axis);

            // Axis grips report no family dependencies.
            dependencies = null;
            // The indexer throws KeyNotFoundException when no provider exists for the axis's
            // interpolation, and both move methods behave the same way.
            return _axisFamilyGripProviders[axis.TraceSegmentInterpolation].GetGripGroup(axis);
        }

        protected override void MoveGripAtIndexInFamilyComposition(IRepositoryReadAccess readAccess,
            PredefinedFamily<IAxis> axisFamily,
            ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModelFamily, int gripNumber,
            SpaceVector shift)
        {
            var axis = axisFamily.Facade();
            _axisFamilyGripProviders[axis.TraceSegmentInterpolation]
                .MoveGripAtIndexInFamilyComposition(axisFamily, graphicModelFamily, gripNumber, shift);
        }

        protected override void MoveGripAtIndexInFamily(IRepositoryReadAccess readAccess,
            PredefinedFamily<IAxis> axisFamily, int gripNumber, SpaceVector shift)
        {
            var axis = axisFamily.Facade();
            _axisFamilyGripProviders[axis.TraceSegmentInterpolation]
                .MoveGripAtIndexInFamily(axisFamily, gripNumber, shift);
        }
    }
}
