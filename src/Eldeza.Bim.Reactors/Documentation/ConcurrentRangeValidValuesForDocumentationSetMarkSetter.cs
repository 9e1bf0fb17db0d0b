/*
 * Fills the allowed values of each documentation set's mark field with suggestions derived from
 * the marks of all documentation set products. The mark field id is resolved once in the
 * constructor. Subscribe reads the mark of every documentation set product and passes the
 * collection to DocumentationSetMarkSuggestions.Create to build one shared RangeValues. That range
 * is then written to the mark field of every documentation set product's family.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.Guard;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;

namespace Eldeza.Bim.Reactors.Documentation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed partial class ConcurrentRangeValidValuesForDocumentationSetMarkSetter : IConcurrentRepositoryDescriptionRouterSubscriber
	{
		private readonly DataValueFieldId _markFieldId;
		private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;

		public ConcurrentRangeValidValuesForDocumentationSetMarkSetter(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider, IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
		{
			Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
			Guard.ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));

			_rangeValidValuesProvider = rangeValidValuesProvider;

			// Resolved once so routed products only need to combine it with their family id.
			_markFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade((IDocumentationSet facade) => facade.Mark);
		}

		public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
		{
			Guard.ThrowIf.Argument.IsNull(router, nameof(router));

			// The marks of all documentation set products feed one range, which is then applied to
			// each documentation set, so every set sees suggestions drawn from every other set's
			// mark too.
			router
				.With((IRepositoryContentSelector selector) => selector.SelectProducts<IDocumentationSetProductDescription>().SelectLightweight(static data => data.DocumentationSet.Mark))
					.SelectLightweight(static data => new RangeValues(DocumentationSetMarkSuggestions.Create(data.Item1).AsReadOnly(), false))
				.ForProducts<IDocumentationSetProductDescription>()
					.Do(data => SetRangeValidValues(data.Item2, data.Item1));
		}

		/// <summary>
		/// The instance field is keyed by the documentation set's family id, so each set gets the
		/// range on its own mark field.
		/// </summary>
		private void SetRangeValidValues(IDocumentationSetProductDescription documentationSet, RangeValues rangeValues)
			=> _rangeValidValuesProvider.SetRangeValidValues(new InstanceFieldId(documentationSet.DocumentationSet.FamilyId, _markFieldId), rangeValues);
	}
}
