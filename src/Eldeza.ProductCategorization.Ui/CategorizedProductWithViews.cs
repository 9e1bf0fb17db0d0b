using System.ComponentModel;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ProductCategorization.Ui;

/// <summary>
/// Представляет продукт с видом для вывода в категоризированном списке продуктов.
/// </summary>
/// <param name="ProductId">Идентификатор продукта.</param>
/// <param name="ViewId">Идентификатор вида.</param>
/// <param name="Name">Имя вида.</param>
/// <param name="CategoryName">Категория к которой отнесели вид.</param>
/// <param name="IsEnabled">Показывает может ли пользователь выбрать текущий объект.</param>
public record struct CategorizedProductWithViews(ProductId ProductId, ViewId ViewId, [property: Localizable(false)] string Name, string CategoryName, bool IsEnabled);
