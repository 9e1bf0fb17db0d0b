using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.Common.Guard;
using Prisarix.Common.StringFormatUtils;

namespace Eldeza.ProductCategorization.Ui;

/// <summary>
/// Построитель сгруппированного списка продуктов с видами проекта.
/// </summary>
public sealed class ProjectProductsWithViewsBuilder : IProductsWithViewsBuilder<IViewData>
{
    private readonly IProductsWithFamilyData _projectProducts;
    private readonly IComparer<CategorizedProductWithViews> _comparer = new DefaultCategorizedProductWithViewsComparer();
    private Predicate<IViewData>? _predicate;
    /// <summary>
    /// Defaults to the project components category until WithCategoryName replaces it.
    /// </summary>
    private string _categoryName = Strings.ProjectComponents;

    internal ProjectProductsWithViewsBuilder(IProductsWithFamilyData projectProducts)
    {
        ThrowIf.Argument.IsNull(projectProducts);

        _projectProducts = projectProducts;
    }

    /// <summary>
    /// Устанавливает предикат видов продукта.
    /// </summary>
    /// <param name="predicate">Предикат видов.</param>
    /// <returns>Построитель сгруппированного списка продуктов с видами.</returns>
    public IProductsWithViewsBuilder<IViewData> WithViewFilter(Predicate<IViewData> predicate)
    {
        ThrowIf.Argument.IsNull(predicate);

        _predicate = predicate;
        return this;
    }

    /// <summary>
    /// Устанавливает имя категории, для видов продуктов.
    /// </summary>
    /// <param name="categoryName">Название категории.</param>
    /// <returns>Построитель сгруппированного списка продуктов с видами.</returns>
    public IProductsWithViewsBuilder<IViewData> WithCategoryName(string categoryName)
    {
        ThrowIf.Argument.IsNull(categoryName);

        _categoryName = categoryName;
        return this;
    }

    /// <summary>
    /// Порождает перечень продуктов для представления в списке.
    /// </summary>
    /// <returns>Сгруппированный список продуктов проекта с видами для представления в списке.</returns>
    internal IReadOnlyList<CategorizedProductWithViews> Build()
    {
        SortedList<CategorizedProductWithViews> builder = new(_comparer);

        foreach (var product in _projectProducts.Products)
        {
            // Products whose data cannot be read are skipped, along with all their views.
            if (product.TryGetData(out var productData) == false)
            {
                continue;
            }

            foreach (var view in productData.Views)
            {
                // Views whose data cannot be read are skipped.
                if (view.TryGetData(out var viewData) == false)
                {
                    continue;
                }

                // The predicate receives the view data, so it is only ever called for views that
                // could be read.
                if(_predicate != null && !_predicate(viewData))
                {
                    continue;
                }

                // Project views are always enabled; disabling only applies to standard views that
                // are already used in the project.
                builder.Add(new(new(product.Id),new(view.Id), productData.ProductName.Name, _categoryName, true));
            }
        }

        return builder;
    }
}
