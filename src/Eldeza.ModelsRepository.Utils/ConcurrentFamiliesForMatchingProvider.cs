/*
 * Works out which family facade ids may be used to match a product or product instance. Both
 * Provide overloads start from the set of single, non-hidden families in the item's own
 * composition. An instance that carries the graphical layout predefined families takes a second
 * path instead. That path finds its matcher in the owning product, then gives each of the
 * matcher's instance filters its own set: the families its "contains" family filters select, plus
 * the single visible ones.
 */
using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
using System.Linq;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.Utils {

	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed partial class ConcurrentFamiliesForMatchingProvider : IConcurrentFamiliesForMatchingProvider {

		/// <summary>
		/// The result carries the product's untyped id together with its single visible facade ids.
		/// </summary>
		public IFamiliesForMatching Provide(IReadOnlyProduct product) {
			Guard.ThrowIf.Argument.IsNull(product);
			ConstantSet<FamilyFacadeId>
				singleProductFacadeIds = ProvideAllSingleVisibleFacadeIds(product.AsFamilyComposition());
			return new ProductOrProductInstanceFamiliesForMatching(product.Id.AsUntyped(), singleProductFacadeIds);
		}

		/// <summary>
		/// Non-layout instances get the same result as a product. Layout instances get one
		/// facade-id set per instance filter.
		/// </summary>
		public IFamiliesForMatching Provide(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance) {
			Guard.ThrowIf.Argument.IsNull(productInstance);
			Guard.ThrowIf.Argument.IsNull(readAccess);

			// An instance without graphical layout families is matched on its own families only,
			// so readAccess is never read here.
			if (!productInstance.ContainsPredefinedFamilies<IDwgViewTemplateGraphicalLayout>())
				return new ProductOrProductInstanceFamiliesForMatching(productInstance.Id.AsUntyped(), ProvideAllSingleVisibleFacadeIds(productInstance.AsFamilyComposition()));

			// The instance id's model id is used to look up the owning product; if that product is
			// absent, the empty result is returned rather than an error.
			if (!readAccess.TryGetProduct(productInstance.Id.DataObjectId.ModelId, out var outModel))
				return GraphicalLayoutFiltersFamiliesForMatching.Empty;

			// Single throws when no matcher, or more than one, points at this instance, so each
			// layout instance needs exactly one matcher in the product.
			var matcher = outModel
					.GetPredefinedFacades<IDwgViewTemplateGraphicalLayoutMatcher>()
					.Single(m => m.GraphicalLayoutId == productInstance.Id);
			var matcherId = matcher.FamilyId;

			// The matcher's typed family id is made untyped so it can be compared with the
			// filter's GraphicalLayoutMatcherId.
			var instanceFilterIds = outModel
					.GetPredefinedFacades<IDwgViewTemplateInstanceFilter>()
					.Where(f => matcherId.AsUntyped().Equals(f.GraphicalLayoutMatcherId))
					.Select(f => f.FamilyId)
					.ToConstantList();

			var singleProductFacadeIds = ProvideAllSingleVisibleFacadeIds(productInstance.AsFamilyComposition());

			var builder = ConstantDictionary.CreateBuilder<FamilyId, ConstantSet<FamilyFacadeId>>();

			// Family filters are materialized once, because they are scanned again for every
			// instance filter in the loop below.
			var allFamilyFilters = outModel.GetPredefinedFacades<IDwgViewTemplateFamilyFilter>().ToArray();
			// Example: instance filter F owns "contains" filters selecting A and B, and the single
			// visible ids are {S}; F then maps to A, B and S.
			foreach (var instanceFilterId in instanceFilterIds) {
				var familyFacadeIdSet = ConstantSet.CreateBuilder<FamilyFacadeId>();
				familyFacadeIdSet.AddRange(GetFamiliesBySuitableFamilyFilters(allFamilyFilters, instanceFilterId));
				familyFacadeIdSet.AddRangeReadOnly(singleProductFacadeIds);
				builder.Add(instanceFilterId, familyFacadeIdSet.MoveToConstant());
			}
			
			return new GraphicalLayoutFiltersFamiliesForMatching(builder.MoveToConstant());
		}


		/// <summary>
		/// Yields the SelectedFamilyFacadeId of each filter that passes IsFamilyFilterSuitable for
		/// the given instance filter.
		/// </summary>
		private IEnumerable<FamilyFacadeId> GetFamiliesBySuitableFamilyFilters(
				IEnumerable<IDwgViewTemplateFamilyFilter> allFilters, FamilyId instanceFilterId) =>
			allFilters.Where(f => IsFamilyFilterSuitable(f, instanceFilterId)).Select(f => f.SelectedFamilyFacadeId);

		/// <summary>
		/// A family filter gives its family to an instance filter's matching when that instance filter
		/// owns it and it asks for the family to be present.
		/// </summary>
		private static bool IsFamilyFilterSuitable(IDwgViewTemplateFamilyFilter familyFilter, FamilyId instanceFilterId) =>
			familyFilter.OwningInstanceFilterId.Equals(instanceFilterId.AsUntyped()) &&
			familyFilter.FamilyCondition == FilterByFamilyCondition.Contains;

		/// <summary>
		/// Walks the composition's families and keeps the facade id of each one that is single and
		/// not hidden.
		/// </summary>
		private static ConstantSet<FamilyFacadeId> ProvideAllSingleVisibleFacadeIds(
				IReadOnlyFamilyComposition familyComposition) {
			var builderOfsingleFacadeIds = ConstantSet.CreateBuilder<FamilyFacadeId>();
			foreach (var family in familyComposition.Families) {
				var familyDescription = family.FamilyDescription;
				// A family with a null description fails the first test and is skipped, so
				// FacadeId on the next line is read only from a non-null description.
				if (familyDescription?.IsSingleFamily == true && familyDescription.Accessibility != FamilyAccessibility.Hidden) {
					builderOfsingleFacadeIds.Add(family.FamilyDescription.FacadeId);
				}
			}

			return builderOfsingleFacadeIds.MoveToConstant();
		}
	}

}
