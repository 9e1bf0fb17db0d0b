/*
 * Offers every product that has a stamp template description and at least one root as a selectable
 * value for the stamp template fields of documentation sets. The constructor resolves the nine
 * template field ids once. Subscribe wires a router pipeline that turns the qualifying products
 * into id-and-name suggestions and sorts them into a single RangeValues. For each documentation
 * set stamp templates product, it hands that value to SetRangeValidValues, which writes it to all
 * nine fields of that product's templates family.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Services;
using NaturalSort.Extension;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// One instance lives per lifetime scope that matches the project tag, so the field id list is
/// resolved once for each project.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRangeValidValuesForStampTemplatesSetter : IConcurrentRepositoryDescriptionRouterSubscriber
{
    /// <summary>
    /// Both dependencies must be non-null. The field ids are resolved here rather than per
    /// notification, so every router call reuses the same list.
    /// </summary>
    public ConcurrentRangeValidValuesForStampTemplatesSetter(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
                                                             IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
    {
        ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
        ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));
        _rangeValidValuesProvider = rangeValidValuesProvider;
        // The order of this list is the order in which SetRangeValidValues writes the fields. A
        // template field that is not selected here never receives suggestions.
        _templateFieldIds = ConstantList.Create(

            familyFacadeFieldIdProvider.FromPredefinedFacade<IDocumentationSetStampTemplates, RepositoryObjectId>(
                templates => templates.MainSetTitleTemplateId),

            familyFacadeFieldIdProvider.FromPredefinedFacade<IDocumentationSetStampTemplates, RepositoryObjectId>(
                templates => templates.DocumentTitleTemplateId),

            familyFacadeFieldIdProvider.FromPredefinedFacade<IDocumentationSetStampTemplates, RepositoryObjectId>(
                templates => templates.Form3TemplateId),

            familyFacadeFieldIdProvider.FromPredefinedFacade<IDocumentationSetStampTemplates, RepositoryObjectId>(
                templates => templates.Form5TemplateId),

            familyFacadeFieldIdProvider.FromPredefinedFacade<IDocumentationSetStampTemplates, RepositoryObjectId>(
                templates => templates.Form6TemplateId),

            familyFacadeFieldIdProvider.FromPredefinedFacade<IDocumentationSetStampTemplates, RepositoryObjectId>(
                templates => templates.InventoryTemplateId),

            familyFacadeFieldIdProvider.FromPredefinedFacade<IDocumentationSetStampTemplates, RepositoryObjectId>(
                templates => templates.ApprovalTemplateId),

            familyFacadeFieldIdProvider.FromPredefinedFacade<IDocumentationSetStampTemplates, RepositoryObjectId>(
                templates => templates.SecondApprovalTemplateId),

            familyFacadeFieldIdProvider.FromPredefinedFacade<IDocumentationSetStampTemplates, RepositoryObjectId>(
                templates => templates.PageNumberingTemplateId));
    }


    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        ThrowIf.Argument.IsNull(router, nameof(router));
        // Products with no roots are filtered out before they become suggestions. Each remaining
        // product contributes its id and its display name.
        router.With(selector => selector.SelectProducts<IProductWithStampTemplateDescription>()
            .WhereLightWeight(data => data.Roots.Count > 0)
            .SelectLightweight(data => new RepositoryObjectIdSuggestion(data.Id, data.Name.Name)))
                
            .SelectLightweight((data => CreateRangeValues(data.Item1)))
            .ForProducts<IDocumentationSetStampTemplatesProductDescription>()
            .Do(data => SetRangeValidValues(data.Item2.Templates, data.Item1));
    }


    /// <summary>
    /// Copies the suggestions into a builder sized to their count and sorts the copy by name, so
    /// the resulting order does not depend on the order the router produced them in.
    /// </summary>
    private static RangeValues CreateRangeValues(IReadOnlyCollection<RepositoryObjectIdSuggestion> suggestions)
    {
        var sorted = ConstantList.CreateBuilder<RepositoryObjectIdSuggestion>(suggestions.Count);
        sorted.AddRange(suggestions);
        // Natural, case-insensitive order: "Stamp 2" sorts before "Stamp 10", and "stamp 3" falls
        // between them.
        sorted.Sort(SuggestionByNameComparer);
        return new RangeValues(sorted.MoveToConstant().AsReadOnly(), false);
    }


    /// <summary>
    /// The same RangeValues instance is applied to every field. Each target is identified by the
    /// templates family id paired with one template field id.
    /// </summary>
    private void SetRangeValidValues(IDocumentationSetStampTemplates templates, RangeValues rangeValues)
    {
        foreach (var fieldId in _templateFieldIds)
        {
            _rangeValidValuesProvider.SetRangeValidValues(new InstanceFieldId(templates.FamilyId, fieldId), rangeValues);
        }
    }
        
        
    /// <summary>
    /// NaturalSortComparer compares runs of digits by numeric value instead of character by
    /// character. It is static and shared by all instances.
    /// </summary>
    private static readonly NaturalSortComparer NameComparer = new(StringComparison.OrdinalIgnoreCase);
    /// <summary>
    /// Only Name is compared, so two suggestions with equal names count as equal whatever their
    /// ids.
    /// </summary>
    private static readonly IComparer<RepositoryObjectIdSuggestion> SuggestionByNameComparer = Comparer<RepositoryObjectIdSuggestion>.Create((left, right) => NameComparer.Compare(left.Name, right.Name));

    private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;
    /// <summary>
    /// Holds nine field ids and is fixed after construction.
    /// </summary>
    private readonly ConstantList<DataValueFieldId> _templateFieldIds;
}
