using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ProductCategorization.Data;
using Prisarix.Common.Guard;

namespace Eldeza.ProductCategorization.Ui.Converters;

/// <summary>
/// Превращает продукты проекта и программы в <see cref="CategorizedProduct" /> заданной категории.
/// </summary>
public static class CategorizedProductConverters
{
    /// <summary>
    /// Продукты проекта, данные которых читаются, как продукты категории <paramref name="categoryName" />.
    /// </summary>
    /// <param name="entries">Записи кэша данных продуктов проекта.</param>
    /// <param name="categoryName">Имя категории.</param>
    /// <returns>Продукты категории.</returns>
    public static IEnumerable<CategorizedProduct> ToCategorizedProducts(
        this IEnumerable<IDataCacheEntry<IProductData>> entries,
        string categoryName)
    {
        ThrowIf.Argument.IsNull(entries);
        ThrowIf.Argument.IsNull(categoryName);

        foreach (var entry in entries)
        {
            if (entry.TryGetData(out var data))
            {
                yield return new CategorizedProduct(entry.Id.DataObjectId, categoryName, data.ProductName.Name);
            }
        }
    }

    /// <summary>
    /// Стандартные продукты программы как продукты категории <paramref name="categoryName" />.
    /// </summary>
    /// <param name="products">Стандартные продукты программы.</param>
    /// <param name="categoryName">Имя категории.</param>
    /// <returns>Продукты категории.</returns>
    public static IEnumerable<CategorizedProduct> ToCategorizedProducts(
        this IEnumerable<IProgramProductData> products,
        string categoryName)
    {
        ThrowIf.Argument.IsNull(products);
        ThrowIf.Argument.IsNull(categoryName);

        return products.Select(p => new CategorizedProduct(p.ProductId.RepositoryObjectId, categoryName, p.Name));
    }
}
