using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ProductCategorization.Data;

/// <summary>
/// Конкурентный поставщик иерархии категорий изделий по данным их классификации и категоризации.
/// </summary>
public interface IConcurrentProductCategoryHierarchyProvider
{
    /// <summary>
    /// Предоставляет иерархию категорий изделия по данным его классификации и категоризации.
    /// </summary>
    /// <param name="categorizationData">Данные категоризации изделия.</param>
    /// <param name="nestedInstancesCount">Количество вложенных в изделие экземпляров.</param>
    /// <returns>Иерархия категорий изделия.</returns>
    CategoryHierarchy GetProductHierarchy(IProductDescriptionForCategorization categorizationData, int nestedInstancesCount);
}
