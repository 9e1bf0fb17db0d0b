using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.Common.Extensions;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.DescriptionRouters;
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Filters;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation
{
	[ProductInstanceDataCacheController]
	internal sealed partial class ConcurrentProductInstanceVisibilityCacheController :
		IConcurrentProductInstanceCacheController<
			ConstantDictionary<ViewId, ProductInstanceFilterResult>,
			IProductInstanceVisibilityData>
	{
		public ConcurrentProductInstanceVisibilityCacheController(
			IReadOnlyList<IFamilyFilter> familyFilters,
			IProductInstanceFilter productInstanceFilter)
		{
			ThrowIf.Argument.IsNull(productInstanceFilter);
			ThrowIf.Argument.IsNull(familyFilters);

			_familyFilters = familyFilters.ToConstantList();
			_productInstanceFilter = productInstanceFilter;
		}

		public IProductInstanceVisibilityData CreateData(
			ConstantDictionary<ViewId, ProductInstanceFilterResult> data)
		{
			// A default-constructed dictionary is rejected, while an empty one yields an instance
			// hidden on no view.
			ThrowIf.Argument.IsStructNotInitialized(data.IsValid);

			// Capacity is the view count, the upper bound, since only views hidden by a filter are
			// kept.
			var hiddenViewIds = ImmutableArray.CreateBuilder<ViewId>(data.Count);

			foreach (var (viewId, filterResult) in data)
			{
				// Only a denial by a filter counts as hidden; an allowed or undecided result keeps
				// the instance visible there.
				if (filterResult.FilterResult == FilteringByFamilyResult.Denied)
				{
					hiddenViewIds.Add(viewId);
				}
			}

			return new ProductInstanceVisibilityData(
				hiddenViewIds.ToImmutable());
		}

		public IInstanceDescriptionRouter<ConstantDictionary<ViewId, ProductInstanceFilterResult>> ConfigureRouter(
			IRepositoryDescriptionRouterWithNoneData router)
		{
			ThrowIf.Argument.IsNull(router);

			// Results are accumulated down the instance tree: each instance starts from its
			// parent's per-view results, and the root starts from an empty dictionary.
			return router
				.ForProducts<IAnyProductDescription>()//Реагируем на измнение типа, чтобы пересоздавать все объекты из-за того, что могут появлиться(уйти) объекты живописи
				.With<IViewWithFiltersDescription>(s => s.SelectViews<IViewWithFiltersDescription>())//Интересуют только родовые виды, т.к. производные зависят только от них.
				.ForInstances<IProductInstanceWithFiltersDescription>()
				.Aggregate(ConstantDictionary<ViewId, ProductInstanceFilterResult>.Empty, (instanceData, aggregatedTransformation) =>
					FilterProductInstanceOnAllViews(
						instanceData.Item2.ProductFilteringFamilies,
						instanceData.Item1.Item1,
						aggregatedTransformation))
				.SelectLightweight(data => data.Item2);//Разворочиваем ValueTree
		}

		/// <summary>
		/// Returns one result per view; for two views A and B with only A in the parent's results,
		/// A continues from the parent result and B starts afresh.
		/// </summary>
		private ConstantDictionary<ViewId, ProductInstanceFilterResult> FilterProductInstanceOnAllViews(
			IReadOnlyList<IProductFilter> productInstanceFilters,
			IReadOnlyCollection<IViewWithFiltersDescription> views,
			ConstantDictionary<ViewId, ProductInstanceFilterResult> parentValues)
		{
			var builder = ConstantDictionary.CreateBuilder<ViewId, ProductInstanceFilterResult>(views.Count);

			foreach (var view in views)
			{
				// A view missing from the parent's results starts from a fresh undecided result
				// carrying all family filters, so nothing is inherited for it.
				if (parentValues.TryGetValue(view.Id, out var parentResult) == false)//Знматчит, предка вида на итерации результаты фильтра не накапливаются, а фильттруется весь список видов со словарем пустого предка
				{
					builder.Add(view.Id, _productInstanceFilter.IsInstanceFiltered(
						productInstanceFilters,
						view.FilteringFamilies,
						new ProductInstanceFilterResult(FilteringByFamilyResult.NotSet, _familyFilters)));
				}
				else
				{
					builder.Add(view.Id, _productInstanceFilter.IsInstanceFiltered(
						productInstanceFilters,
						view.FilteringFamilies,
						parentResult));
				}
			}

			// The builder is sized to the view count, and view ids must be unique or Add would
			// fail.
			return builder.MoveToConstant();
		}
	}
}
