using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.ProductCategorization
{
	internal sealed partial class ConcurrentProductCategoryHierarchyProvider
	{
		/// <summary>
		/// Метод возвращает иерархию категорий шаблона изделия: подкатегория первого шаблона, семейство которого
		/// отнесено к подкатегории, и далее категории его каталога.
		/// </summary>
		/// <param name="templateProductPresence">Присутствующие семейства шаблонов изделия.</param>
		/// <param name="categorization">Категоризация изделия.</param>
		/// <returns>Иерархия категорий шаблона изделия.</returns>
		private CategoryHierarchy GetHierarchyBasedOnTemplateComponentPresence(
			IReadOnlyList<Presence<ITemplateProduct>> templateProductPresence,
			IProductCategorization categorization)
		{
			var topCategory = BuiltInCategories.Template;

			foreach (var presence in templateProductPresence)
			{
				if (_templateProductsSubCategories.TryGetValue(presence.ActualFamilyType, out var subCategory))
				{
					topCategory = subCategory;
					break;
				}
			}

			return GetHierarchyBasedOnCatalog(topCategory, categorization?.Catalog ?? string.Empty);
		}

		/// <summary>
		/// Метод возвращает иерархию категорий конструкции по типу её семейства; конструкция неизвестного вида
		/// относится к конструкциям и категориям своего каталога.
		/// </summary>
		/// <param name="constructionPresence">Присутствующее семейство конструкции.</param>
		/// <param name="categorization">Категоризация изделия.</param>
		/// <returns>Иерархия категорий конструкции.</returns>
		private static CategoryHierarchy GetHierarchyForConstruction(
			Presence<IConstruction> constructionPresence,
			IProductCategorization categorization)
		{
			if (ConstructionHierarchiesByFamilyType.TryGetValue(constructionPresence.ActualFamilyType, out var hierarchy))
			{
				return hierarchy;
			}

			var catalog = categorization?.Catalog ?? string.Empty;

			return catalog.Length > 0
				? GetHierarchyBasedOnCatalog(BuiltInCategories.Constructions, catalog)
				: ConstructionsHierarchy;
		}
	}
}
