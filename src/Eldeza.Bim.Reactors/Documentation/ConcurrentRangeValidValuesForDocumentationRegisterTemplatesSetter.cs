/*
 * Offers, as the allowed values of template-choice fields, the names of every documentation
 * register template product that has at least one root. The constructor resolves the three target
 * field ids once from facade property expressions. Subscribe then wires a router that collects an
 * id-and-name suggestion per qualifying product, sorts them case-insensitively in natural order
 * into one shared RangeValues, and hands it to two product kinds. Working drawings register
 * templates get it on both their sheets and documents template fields; reference and attached
 * documents register templates get it on their single register template field.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Eldeza.Bim.Descriptions;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using NaturalSort.Extension;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.DescriptionRouters.DescriptionRouters;

namespace Eldeza.Bim.Reactors.Documentation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed partial class ConcurrentRangeValidValuesForDocumentationRegisterTemplatesSetter : IConcurrentRepositoryDescriptionRouterSubscriber
	{
		/// <summary>
		/// Filled in by the static constructor; shared by every instance because the ordering does
		/// not depend on project state.
		/// </summary>
		private static readonly NaturalSortComparer NameComparer;
		private static readonly IComparer<RepositoryObjectIdSuggestion> SuggestionByNameComparer;

		private readonly DataValueFieldId _sheetsTemplateFieldId;
		private readonly DataValueFieldId _documentsTemplateFieldId;
		private readonly DataValueFieldId _registerTemplateFieldId;
		private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;

		public ConcurrentRangeValidValuesForDocumentationRegisterTemplatesSetter(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider, IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
		{
			Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
			Guard.ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));

			_rangeValidValuesProvider = rangeValidValuesProvider;

			// Resolved once per instance so each routed product only has to pair its family id
			// with a precomputed field id.
			_sheetsTemplateFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade((IWorkingDrawingsRegisterTemplates facade) => facade.SheetsTemplateId);
			_documentsTemplateFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade((IWorkingDrawingsRegisterTemplates facade) => facade.DocumentsTemplateId);
			_registerTemplateFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade((IReferenceAndAttachedDocumentsRegisterTemplates facade) => facade.RegisterTemplateId);
		}

		public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
		{
			Guard.ThrowIf.Argument.IsNull(router, nameof(router));

			// One range is built from all template products and then reused for every target
			// product below, so all target fields see the same sorted list.
			IRepositoryDescriptionRouter<RangeValues> rangeValuesRouter = router
				.With((IRepositoryContentSelector selector) => selector
                .SelectProducts<IProductWithDocumentationRegisterTemplateDescription>()
				.WhereLightWeight(static data => data.Roots.Count > 0)
				.SelectLightweight(static data => new RepositoryObjectIdSuggestion(data.Id, data.Name.Name)))
				.SelectLightweight(static data => CreateRangeValues(data.Item1));

			// Working drawings register templates use the range for two fields of the same family.
			rangeValuesRouter
				.ForProducts<IWorkingDrawingsRegisterTemplatesProductDescription>()
				.Do(data => SetRangeValidValues(data.Item2.Templates, data.Item1));

			rangeValuesRouter
				.ForProducts<IReferenceAndAttachedDocumentsRegisterTemplatesProductDescription>()
				.Do(data => SetRangeValidValues(data.Item2.Templates, data.Item1));
		}

		private static RangeValues CreateRangeValues(IReadOnlyCollection<RepositoryObjectIdSuggestion> suggestions)
		{
			// The builder is presized to the suggestion count; an empty collection yields an empty
			// range.
			ConstantList<RepositoryObjectIdSuggestion>.Builder builder = ConstantList.CreateBuilder<RepositoryObjectIdSuggestion>(suggestions.Count);

			builder.AddRange(suggestions);
			// Sorting happens before the list is frozen by MoveToConstant, so the order is fixed
			// for all consumers.
			builder.Sort(SuggestionByNameComparer);

			return new RangeValues(builder.MoveToConstant().AsReadOnly(), false);
		}

		private void SetRangeValidValues(IWorkingDrawingsRegisterTemplates templates, RangeValues rangeValues)
		{
			// Each call targets the field on this product's family, so other families' fields are
			// untouched.
			_rangeValidValuesProvider.SetRangeValidValues(new InstanceFieldId(templates.FamilyId, _sheetsTemplateFieldId), rangeValues);
			_rangeValidValuesProvider.SetRangeValidValues(new InstanceFieldId(templates.FamilyId, _documentsTemplateFieldId), rangeValues);
		}

		private void SetRangeValidValues(IReferenceAndAttachedDocumentsRegisterTemplates templates, RangeValues rangeValues)
			=> _rangeValidValuesProvider.SetRangeValidValues(new InstanceFieldId(templates.FamilyId, _registerTemplateFieldId), rangeValues);

		static ConcurrentRangeValidValuesForDocumentationRegisterTemplatesSetter()
		{
			// Natural ordering compares digit runs by value, so "Template 2" sorts before
			// "Template 10", and letter case is ignored.
			NameComparer = new NaturalSortComparer(StringComparison.OrdinalIgnoreCase);
			// Suggestions are ordered by their display name only; the id plays no part in the
			// order.
			SuggestionByNameComparer = Comparer<RepositoryObjectIdSuggestion>.Create((left, right) => NameComparer.Compare(left.Name, right.Name));
		}
	}
}
