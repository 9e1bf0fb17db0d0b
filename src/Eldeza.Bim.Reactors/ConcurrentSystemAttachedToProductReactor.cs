/*
 * Builds one naturally sorted list of all system products and publishes it as the valid values for
 * system-selection fields. Subscribe wraps each system product as an id/name suggestion and orders
 * them by name into a RangeValues. That range feeds two branches of one shared product router:
 * product instances get the current-system-selection family attached and their field range set,
 * and views get the range on three system-related fields. The constructor resolves the field ids
 * and the transient family id once, and both branches write through the shared range-valid-values
 * provider.
 */
using System.Collections.Immutable;
using Eldeza.Bim.Descriptions;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.Guard;
using NaturalSort.Extension;
using None = Eldeza.Functional.None;

namespace Eldeza.Bim.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentSystemAttachedToProductReactor : IConcurrentRepositoryDescriptionRouterSubscriber
{
    /// <summary>
    /// All three dependencies are null-checked before any field id is resolved, so a missing
    /// provider fails at construction.
    /// </summary>
    public ConcurrentSystemAttachedToProductReactor(
        IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
        IConcurrentFamilyFacadeSchema familiesSchema,
        IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider
    )
    {
        Guard.ThrowIf.Argument.IsNull(familiesSchema, nameof(familiesSchema));
        Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
        Guard.ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));

        _rangeValidValuesProvider = rangeValidValuesProvider;

        // This is the field id of the SystemId member of the ICurrentSystemSelection facade, which
        // holds a single system id.
        _currentSystemFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<ICurrentSystemSelection, RepositoryObjectId>(
            facade => facade.SystemId
        );

        // This id points at the HiddenSystemIds list of IVisibleSystemsSelection and is paired
        // with the visible-systems presence in views.
        _viewVisibleSystemFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<IVisibleSystemsSelection, IReadOnlyList<RepositoryObjectId>>(
            facade => facade.HiddenSystemIds
        );

        _viewNotHighlightedSystemFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<IHighlightedSystems, IReadOnlyList<RepositoryObjectId>>(
            facade => facade.ExcludedFromHighlightingSystemsIds
        );

        // This is the transient family id that FillSystemSelection combines with each instance's
        // context id.
        _attachableInstanceId = familiesSchema.GetPredefinedTransientFamilyId<ICurrentSystemSelection>();
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        // The natural comparer ignores case and orders "System 2" before "System 10", unlike plain
        // ordinal sorting. Item1 of the With result is the suggestion sequence, and it is
        // materialized with ToArray.
        var productRouter = router
            .With(
                selector => selector
                    .SelectProducts<ISystemProductDescription>()
                    .Select(data => new RepositoryObjectIdSuggestion(data.Id, data.System.Name))
            )
            .Select(
                data => new RangeValues(
                    data.Item1.OrderBy(d => d.Name, new NaturalSortComparer(StringComparison.OrdinalIgnoreCase)).ToArray(),
                    true
                )
            )
            .ForProducts<IAnyProductDescription>();

        // Instances are skipped when the range has no values, so an empty project attaches
        // nothing. The view branch below has no such filter and receives an empty range as well.
        productRouter
            .WhereLightweight(data => data.Item1.Values.Count != 0)
            .ForInstances<IInstanceDescriptionForSystemAttaching>()
            .Attach<ICurrentSystemSelection>((data, attachable) => FillSystemSelection(data.Item2, data.Item1.Item1, attachable));

        productRouter.ForViews<IViewCurrentSystemPresenceDescription>()
            .Do(data => SetRangeValidValuesForView(data.Item2, data.Item1.Item1));
    }

    private void FillSystemSelection(
        IInstanceDescriptionForSystemAttaching element,
        RangeValues rangeValues,
        IAttachable<ICurrentSystemSelection> attachable
    )
    {
        // The selection family is attached first, so the instance field that the range targets
        // exists.
        attachable.EnsureAttached();

        // The family id is scoped by the element's own context id, so each instance gets the range
        // on its own attached family.
        var fieldId = new InstanceFieldId(new FamilyId(_attachableInstanceId, element.Name.Id.ContextId), _currentSystemFieldId);
        _rangeValidValuesProvider.SetRangeValidValues(fieldId, rangeValues);
    }

    private void SetRangeValidValuesForView(
        IViewCurrentSystemPresenceDescription element,
        RangeValues rangeValues
    )
    {
        // The same range is written to three presence fields, each keyed by its presence id and
        // its resolved field id.
        _rangeValidValuesProvider.SetRangeValidValues(new InstanceFieldId(element.SystemSelectionPresence.Id, _currentSystemFieldId), rangeValues);
        _rangeValidValuesProvider.SetRangeValidValues(new InstanceFieldId(element.VisibleSystemsPresence.Id, _viewVisibleSystemFieldId), rangeValues);
        _rangeValidValuesProvider.SetRangeValidValues(new InstanceFieldId(element.HighlightedSystemsPresence.Id, _viewNotHighlightedSystemFieldId), rangeValues);
    }
}
