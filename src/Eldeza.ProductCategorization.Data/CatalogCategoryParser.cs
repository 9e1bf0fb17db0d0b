using System;
using System.Collections.Immutable;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;

namespace Eldeza.ProductCategorization.Data;

/// <summary>
/// Разбирает строку каталога (уровни через обратную косую черту, например <c>Проектные\Системы</c>) на категории.
/// </summary>
public static class CatalogCategoryParser
{
    /// <summary>
    /// Извлекает категории из строки каталога, верхний уровень первым; пустые уровни пропускаются.
    /// </summary>
    /// <param name="catalog">Строка каталога.</param>
    /// <returns>Категории каталога.</returns>
    public static ImmutableArray<CategoryName> ExtractCategories(string catalog)
    {
        ThrowIf.Argument.IsNull(catalog, nameof(catalog));

        return catalog.Split('\\', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                      .Select(name => new CategoryName(name))
                      .ToImmutableArray();
    }
}
