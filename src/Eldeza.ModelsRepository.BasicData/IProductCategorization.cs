using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к информации о  принадлежности продукта к одной из иерархий категоризации
    /// </summary>
    [PredefinedFamily("{187ADD8D-22B5-4FAD-96AF-4DEB4B5DDB8A}", "Categorization")]
    [FacadeComparer(typeof(ProductCategorizationEqualityComparer))]
    public interface IProductCategorization:
        ISingleFamilyFacade
    {
        /// <summary>
        /// Получает вид продукта.
        /// </summary>
        [FamilyProperty("ProductKind", "ProductKind", "Categorization", PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        ProductKind ProductKind { get; }

        /// <summary>
        /// Получает каталог.
        /// </summary>
        [FamilyProperty("Catalog", "Catalog", "Categorization", PropertyEditMode.ReadOnly, null, LockState.LockDefault, "ProductCategoryHierarchyCatalogClarification")]
        string Catalog { get; }
    }
}
