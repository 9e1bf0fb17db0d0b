/*
 * Keeps the allowed values of each view's current DWG view template reference in step with the
 * products that carry a DWG view template description. Subscribe selects all such products as
 * id-name suggestions and sorts them into a RangeValues before the per-view stage. It then calls
 * SetRangeValidValues for each view with a current view template, passing that sorted list. The
 * field id the list is registered under is resolved once, in the constructor.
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
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.Guard;
using NaturalSort.Extension;

namespace Eldeza.Bim.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRangeValidValuesForCurrentDwgViewTemplateSetter : IConcurrentRepositoryDescriptionRouterSubscriber
{
    private readonly DataValueFieldId _currentFieldId;
    private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;

    public ConcurrentRangeValidValuesForCurrentDwgViewTemplateSetter(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
        IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
        Guard.ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));
        // Field id of the template product reference on the current-template facade; it is paired
        // per view with that template's id.
        _currentFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade((ICurrentDwgViewTemplate facade) => facade.TemplateProductId);
        _rangeValidValuesProvider = rangeValidValuesProvider;
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        router
            .With(selector => selector
                .SelectProducts<IProductWithDwgViewTemplateDescription>()
                .SelectLightweight(data => new RepositoryObjectIdSuggestion(data.Id, data.Name.Name)))
            .SelectLightweight(data => new RangeValues(data.Item1.OrderBy(d => d.Name, new NaturalSortComparer(StringComparison.OrdinalIgnoreCase)).ToArray(), false))
            .ForProducts<IAnyProductDescription>()
            .ForViews<IViewWithCurrentViewTemplateDescription>()
            .Do(data => SetRangeValidValues(data.Item2, data.Item1.Item1));
    }

    private void SetRangeValidValues(IViewWithCurrentViewTemplateDescription element, RangeValues rangeValues)
    {
        // Keyed by the current template's Id with the template reference field, so the list
        // constrains that template instance's reference.
        _rangeValidValuesProvider.SetRangeValidValues(new InstanceFieldId(element.CurrentDwgViewTemplate.Id, _currentFieldId), rangeValues);
    }
}
