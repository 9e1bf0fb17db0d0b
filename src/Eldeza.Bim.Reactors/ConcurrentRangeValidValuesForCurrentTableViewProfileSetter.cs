/*
 * Builds the list of allowed profile choices for table views from every product with a table view
 * profile description, each as an id-name suggestion. It registers that list on the profile
 * reference field of each view's current table view profile. Names are sorted naturally and
 * case-insensitively before the per-view stage. The field id is resolved once in the constructor,
 * and Subscribe wires the router so that SetRangeValidValuesForView runs per view.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Eldeza.Bim.Descriptions;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.Guard;
using NaturalSort.Extension;

namespace Eldeza.Bim.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRangeValidValuesForCurrentTableViewProfileSetter : IConcurrentRepositoryDescriptionRouterSubscriber
{
    private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;
    private readonly DataValueFieldId _currentProfileFieldId;

    public ConcurrentRangeValidValuesForCurrentTableViewProfileSetter(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
        IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
        Guard.ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));
        _rangeValidValuesProvider = rangeValidValuesProvider;
        // Field id of the profile product reference on the current-profile facade.
        _currentProfileFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade((ICurrentTableViewProfile facade) => facade.ProfileProductId);
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        router
            .With(
                (selector) => selector.SelectProducts<IProductWithTableViewProfileDescription>()
                    .SelectLightweight(data => new RepositoryObjectIdSuggestion(data.Id, data.Name.Name)))
            .SelectLightweight(data => new RangeValues(data.Item1.OrderBy(d => d.Name, new NaturalSortComparer(StringComparison.OrdinalIgnoreCase)).ToArray(), false))
            .ForProducts<IAnyProductDescription>()
            .ForViews<IViewWithCurrentTableViewProfileDescription>()
            .Do(data => SetRangeValidValuesForView(data.Item2, data.Item1.Item1));
    }

    private void SetRangeValidValuesForView(IViewWithCurrentTableViewProfileDescription element, RangeValues rangeValues)
    {
        // Keyed by the current profile's FamilyId together with the profile field, so the list
        // applies to that profile's reference field.
        _rangeValidValuesProvider.SetRangeValidValues(new InstanceFieldId(element.CurrentTableViewProfile.FamilyId, _currentProfileFieldId), rangeValues);
    }
}
