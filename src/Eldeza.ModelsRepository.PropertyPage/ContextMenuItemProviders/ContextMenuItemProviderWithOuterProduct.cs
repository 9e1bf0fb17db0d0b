/*
 * Base for context menu items that work on one family property together with the product
 * containing that family. CanExecute accepts only formula-editable properties when exactly one
 * family is selected. The public ExecuteAsync finds the product whose model id matches that
 * family's top object model id, then calls the subclass overload with the product and a
 * SingleFamilyProperty. If there is no single family or no matching product, it does nothing.
 * IsTemplateProduct looks up a product the same way and checks its category hierarchy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders
{
	internal abstract class ContextMenuItemProviderWithOuterProduct : IContextMenuItemProvider
	{
		private readonly IConcurrentClientRepository _clientRepository;

		public abstract string CommandId { get; }
		public abstract string CommandName { get; }

		/// <summary>
		/// Subclass hook, called only once a matching product has been found.
		/// </summary>
		protected abstract Task ExecuteAsync(IDataCacheEntry<IProductData> product, SingleFamilyProperty property);
		protected ContextMenuItemProviderWithOuterProduct(IConcurrentClientRepository clientRepository)
		{
			Guard.ThrowIf.Argument.IsNull(clientRepository, nameof (clientRepository));
			_clientRepository = clientRepository;
		}

		public bool CanExecute(IPropertyDescriptionData descriptionData, IReadOnlyList<FamilyId> familyIds)
		{
			Guard.ThrowIf.Argument.IsNull(descriptionData, nameof (descriptionData));
			Guard.ThrowIf.Argument.IsNull(familyIds, nameof (familyIds));
			// The property pattern also needs IsFormulaEditable to be true. Two or more families,
			// or none, disable the item.
			return descriptionData is { IsFormulaEditable: true } && familyIds.Count == 1;
		}

		public Task ExecuteAsync(IReadOnlyList<FamilyId> familyIds, IPropertyDescriptionData descriptionData)
		{
			Guard.ThrowIf.Argument.IsNull(familyIds, nameof (familyIds));
			Guard.ThrowIf.Argument.IsNull(descriptionData, nameof (descriptionData));
			// The count is checked again because ExecuteAsync can be called without a prior
			// CanExecute.
			if (familyIds.Count != 1) return Task.CompletedTask;

			var product = _clientRepository.GetProductsData().Products
				.FirstOrDefault(p => p.Id.DataObjectId.ModelId == familyIds[0].TopObjectId.ModelId);
			if (product == null) return Task.CompletedTask;
			return ExecuteAsync(product, new SingleFamilyProperty(familyIds[0], descriptionData));
		}

		protected bool IsTemplateProduct(ModelId modelId)
		{
			var product = _clientRepository.GetProductsData().Products
				.FirstOrDefault(p => p.Id.DataObjectId.ModelId == modelId);
			// A missing product, product data or hierarchy data gives null, and comparing with
			// true turns that null into false.
			return product?.GetData()?.CategoryHierarchy.GetData()
				?.Hierarchy.Contains(BuiltInCategories.Template) == true;
		}
	}
}
