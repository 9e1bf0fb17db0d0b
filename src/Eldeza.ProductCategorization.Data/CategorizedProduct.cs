using System.ComponentModel;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ProductCategorization.Data;

/// <summary>
/// Продукт в категоризированном списке продуктов.
/// </summary>
/// <param name="RepositoryObjectId">Идентификатор продукта; пустой у элемента «нет продукта».</param>
/// <param name="CategoryName">Категория, к которой отнесён продукт.</param>
/// <param name="Data">Выводимое имя продукта.</param>
public sealed record CategorizedProduct(RepositoryObjectId RepositoryObjectId, string CategoryName, [property: Localizable(false)] string Data);
