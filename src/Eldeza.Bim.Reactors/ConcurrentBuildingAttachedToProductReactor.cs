/*
 * Gives each building-attaching instance a list of allowed values for its building-selection
 * field, built from the buildings of its product. The constructor works out the field and family
 * ids once. Subscribe sets up a router pipeline that calls FillBuildingSelection for each
 * instance. That method attaches the selection facade and stores the range.
 */
using System;
using System.Linq;
using Eldeza.Bim.Descriptions;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.ModelsRepository.Services;

namespace Eldeza.Bim.Reactors
{
#nullable enable
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentBuildingAttachedToProductReactor : IConcurrentRepositoryDescriptionRouterSubscriber
    {
        /// <summary>
        /// All three dependencies are null-checked. Only the range provider is kept; the other two
        /// are used here just to derive ids.
        /// </summary>
        public ConcurrentBuildingAttachedToProductReactor(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider, IConcurrentFamilyFacadeSchema familiesSchema, IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(rangeValidValuesProvider);
            Guard.ThrowIf.Argument.IsNull(familiesSchema);
            Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);

            _rangeValidValuesProvider = rangeValidValuesProvider;
            _buildingIdFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade((ICurrentBuildingSelection facade) => facade.BuildingId);
            _attachableInstanceId = familiesSchema.GetPredefinedTransientFamilyId<ICurrentBuildingSelection>();
        }

        public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router);

            // Each building instance of a product becomes a suggestion holding its untyped
            // presence id and its name. Products with no buildings are filtered out. The rest are
            // sorted case-insensitively in natural order, so "B2" precedes "B10", then attached as
            // ICurrentBuildingSelection to each building-attaching instance.
            router.ForProducts<IAnyProductDescription>()
                .With(selector => selector.SelectInstances<IBuildingProductInstanceDescription>()
                    .Select(building => new InstanceIdSuggestion(building.BuildingPresence.Id.AsUntyped(), building.Name.Name)))
                .WhereLightweight(static data => data.Item1.Count != 0)
                .Select(static data => new RangeValues(data.Item1.OrderBy(static d => d.Name, new NaturalSort.Extension.NaturalSortComparer(StringComparison.OrdinalIgnoreCase)).ToArray(), true))
                .ForInstances<IInstanceDescriptionForBuildingAttaching>()
                .Attach<ICurrentBuildingSelection>((data, attachable) =>
                {
                    FillBuildingSelection(data.Item2, data.Item1, attachable);
                });
        }

        private void FillBuildingSelection(IInstanceDescriptionForBuildingAttaching element, RangeValues rangeValues, IAttachable<ICurrentBuildingSelection> attachable)
        {
            attachable.EnsureAttached();
            // The family part of the key joins the predefined transient family with the element's
            // level context id, so valid values are keyed per level context under the BuildingId
            // field.
            var fieldId = new InstanceFieldId(new FamilyId(_attachableInstanceId, element.LevelPresence.Id.ContextId), _buildingIdFieldId);
            _rangeValidValuesProvider.SetRangeValidValues(fieldId, rangeValues);
        }
    }
}
