/*
 * Publishes each product's levels as the allowed values for level fields on that product's
 * instances and views. Subscribe builds one router pipeline that collects the product's level
 * instances as suggestions, sorts them, and wraps them in a RangeValues. That pipeline splits in
 * two: instances get the current level part attached and its level field restricted, and views get
 * their current level and hidden levels fields restricted. The field ids and the transient family
 * id are resolved once in the constructor and shared by both branches, so nothing is filled until
 * Subscribe has wired a router.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Eldeza.DescriptionRouters;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.Bim.Descriptions;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.Services;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using NaturalSort.Extension;

namespace Eldeza.Bim.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentLevelAttachedToProductReactor : IConcurrentRepositoryDescriptionRouterSubscriber
{
    /// <summary>
    /// Offers each product's levels as the valid range for product current level, view current
    /// level and view hidden levels.
    /// </summary>
    public ConcurrentLevelAttachedToProductReactor(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
        IConcurrentFamilyFacadeSchema familiesSchema,
        IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
    {
        // A missing dependency fails here at construction rather than later inside a router
        // callback.
        Guard.ThrowIf.Argument.IsNull(familiesSchema, nameof(familiesSchema));
        Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
        Guard.ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));

        _rangeValidValuesProvider = rangeValidValuesProvider;
        // Each expression picks the facade property whose field id is wanted; the ids are reused
        // for every element, not looked up per call.
        _productLevelIdFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<IProductCurrentLevel, InstanceId>(facade => facade.LevelId);
        _viewLevelIdFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<IViewCurrentLevel, InstanceId>(facade => facade.LevelId);
        _viewVisibleLevelsIdFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<IVisibleLevelsSelection, IReadOnlyList<InstanceId>>(facade => facade.HiddenLevelIds);

        // This id is only half of a family id; FillCurrentLevel pairs it with each element's
        // context id.
        _attachableInstanceId = familiesSchema.GetPredefinedTransientFamilyId<IProductCurrentLevel>();
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        // A suggestion shows the level name, or the label when the name is null or empty. Natural
        // ordering ignoring case puts "Level 2" before "Level 10" and treats "level a" and "Level
        // A" alike.
        var rangeValuesRouter = router.ForProducts<IAnyProductDescription>()
            .With<InstanceIdSuggestion>(selector => selector
                .SelectInstances<ILevelProductInstanceDescription>()
                .Select(level => new InstanceIdSuggestion(level.Level.FamilyId.AsUntyped(),
                    string.IsNullOrEmpty(level.Level.LevelName) ? level.Level.Label : level.Level.LevelName)))
            .Select(data =>
                new RangeValues(data.Item1.OrderBy(d => d.Name, new NaturalSortComparer(StringComparison.OrdinalIgnoreCase)).ToArray(),
                    true));

        // Products with no levels attach nothing to instances, so no empty current level part is
        // created; views still receive the empty range.
        rangeValuesRouter
            .WhereLightweight(data => data.Values.Count != 0)
            .ForInstances<IInstanceDescriptionForLevelAttaching>()
            .Attach<IProductCurrentLevel>((data, attachable) => { FillCurrentLevel(data.Item2, data.Item1, attachable); });

        // Both branches share the same rangeValuesRouter, so instances and views of one product
        // get the same sorted array.
        rangeValuesRouter
            .ForViews<IViewCurrentLevelPresenceDescription>()
            .Do(data => { SetRangeValidValuesForView(data.Item2, data.Item1); });
    }

    private void FillCurrentLevel(IInstanceDescriptionForLevelAttaching element, RangeValues rangeValues,
        IAttachable<IProductCurrentLevel> attachable)
    {
        // The current level part must exist before its field can receive a range, so attaching
        // comes first.
        attachable.EnsureAttached();

        // Combining the transient family with the element's context id gives one field per
        // attached part, so every instance of the product receives its own range entry.
        var fieldId = new InstanceFieldId(
            new FamilyId(_attachableInstanceId, element.Name.Id.ContextId),
            _productLevelIdFieldId);

        _rangeValidValuesProvider.SetRangeValidValues(fieldId, rangeValues);
    }

    private void SetRangeValidValuesForView(IViewCurrentLevelPresenceDescription element,
        RangeValues rangeValues)
    {
        // Unlike products, views already carry presence ids, so no family id has to be built here.
        var currentLevelFieldId
            = new InstanceFieldId(element.ViewCurrentLevelPresence.Id,
                _viewLevelIdFieldId);

        _rangeValidValuesProvider.SetRangeValidValues(currentLevelFieldId, rangeValues);

        // Hidden levels use the same range as the current level, so any product level can be
        // hidden.
        var hiddenLevelsFieldId
            = new InstanceFieldId(element.VisibleLevelsPresence.Id,
                _viewVisibleLevelsIdFieldId);

        _rangeValidValuesProvider.SetRangeValidValues(hiddenLevelsFieldId, rangeValues);
    }
}
