using Guard;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.DescriptionRouters;
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Bim.CacheControllers.ProductGuiDescriptors;
using System.Linq;

namespace Eldeza.Bim.CacheControllers.ProductGuiDescriptors
{
	[ProductInstanceDataCacheController]
	internal sealed partial class ConcurrentProductInstanceGuiDescriptorCacheController :
		IConcurrentProductInstanceCacheController<GraphicContentComposition, IProductInstanceGuiDescriptor>,
		IConcurrentDependentCacheCreatedListener<IProductInstanceGuiDescriptor>
	{
		public ConcurrentProductInstanceGuiDescriptorCacheController(
			IConcurrentCacheAccess<IFamilyGuiDescriptor> familyGuiDescriptorCache)
		{
			ThrowIf.Argument.IsNull(familyGuiDescriptorCache);

			_familyGuiDescriptorCache = familyGuiDescriptorCache;
		}

		public IProductInstanceGuiDescriptor CreateData(
			GraphicContentComposition data)
		{
			// The own cache arrives later through OnCacheCreated, so creating data before that
			// callback throws here.
			ThrowIf.Field.IsNull(_productInstanceGuiDescriptorCache);

			// Sub-items resolve through this same cache, so a descriptor holds entries of its top
			// instances, and families come from the family cache.
			return new ProductInstanceGuiDescriptor(
				data.Name,
				_productInstanceGuiDescriptorCache.GetOrAddDataCacheEntries(
					data.TopInstances
						.Select(i => i.Id)),
				_familyGuiDescriptorCache.GetOrAddDataCacheEntries(
					data.DrawableFamilyPresences
						.Select(f => f.Id)),
				data.Kind);
		}

		public IInstanceDescriptionRouter<GraphicContentComposition> ConfigureRouter(
			IRepositoryDescriptionRouterWithNoneData router)
		{
			ThrowIf.Argument.IsNull(router);

			// Any product change re-creates every descriptor, because drawable objects may appear
			// or disappear; a change in the project's document set also rebuilds the whole cache.
			return router
				.ForProducts<IAnyProductDescription>()//Реагируем на измнение типа, чтобы пересоздавать все объекты из-за того, что могут появлиться(уйти) объекты живописи
				.ForInstances<INamedIfcModelAggregatingProductInstanceWithSpaceGraphicFamiliesDescription>()//Не обходимо пересоздавать весь кеш от того, что состав документов в проекте изменился.
				.With<IAnyProductInstanceDescription>(selector => selector.SelectTopInstances<IAnyProductInstanceDescription>())//Только верхние инстансы(без итемов)
				.Select(data =>
					new GraphicContentComposition(
						data.Item2.Item2.Id.GetProductInstanceNameWithSequenceNumber(data.Item2.Item2.Name.Name),
						data.Item1,
						data.Item2.Item2.DrawableFamilyPresences,
						GetProductInstanceKind(data.Item2.Item2)));
		}

		/// <summary>
		/// Called once this controller's own cache exists; until then CreateData cannot resolve
		/// sub-item entries.
		/// </summary>
		public void OnCacheCreated(
			IConcurrentCacheAccess<IProductInstanceGuiDescriptor> cacheAccess)
		{
			ThrowIf.Argument.IsNull(cacheAccess);

			_productInstanceGuiDescriptorCache = cacheAccess;
		}

		/// <summary>
		/// Aggregating-model presence is checked first, so an instance with both presences is
		/// reported as that kind; with neither, the kind is Regular.
		/// </summary>
		private static ProductInstanceKind GetProductInstanceKind(
			INamedIfcModelAggregatingProductInstanceWithSpaceGraphicFamiliesDescription instanceDescription)
		{
			if (instanceDescription.IfcModelAggregatingProductPresence is not null)//Продукт is IModelAggregatingProductDescription
			{
				return ProductInstanceKind.IfcModelAggregatingProduct;
			}

			if (instanceDescription.DocumentationProjectPresence is not null)//Продукт is IDocumentationProjectProductDescription
			{
				return ProductInstanceKind.DocumentationProject;
			}

			//Другие типы продуктов не обдумывал.
			return ProductInstanceKind.Regular;
		}
	}
}
