using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.StringFormatUtils;

namespace Eldeza.ProductCategorization.Ui;

/// <summary>
/// Построитель сгруппированного списка продуктов с видами программы.
/// </summary>
public sealed class ProgramProductsWithViewsBuilder : IProductsWithViewsBuilder<IProgramViewData>
{
    private readonly IStandardProductsData _programProducts;
    private readonly IComparer<CategorizedProductWithViews> _comparer = new DefaultCategorizedProductWithViewsComparer();
    private Predicate<IProgramViewData>? _predicate;
    /// <summary>
    /// Defaults to the standard components category until WithCategoryName replaces it.
    /// </summary>
    private string _categoryName = Strings.StandardComponents;

    internal ProgramProductsWithViewsBuilder(IStandardProductsData standardProductsData)
    {
        ThrowIf.Argument.IsNull(standardProductsData);

        _programProducts = standardProductsData;
    }

    /// <summary>
    /// Устанавливает предикат видов продукта.
    /// </summary>
    /// <param name="predicate">Предикат видов.</param>
    /// <returns>Построитель сгруппированного списка продуктов с видами.</returns>
    public IProductsWithViewsBuilder<IProgramViewData> WithViewFilter(Predicate<IProgramViewData> predicate)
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
    public IProductsWithViewsBuilder<IProgramViewData> WithCategoryName(string categoryName)
    {
        ThrowIf.Argument.IsNull(categoryName);

        _categoryName = categoryName;
        return this;
    }

    /// <summary>
    /// Порождает перечень продуктов для представления в списке.
    /// </summary>
    /// <returns>Сгруппированный список продуктов программы с видами для представления в списке.</returns>
    internal IReadOnlyList<CategorizedProductWithViews> Build(IReadOnlyList<CategorizedProductWithViews> projectProducts)
    {
        ThrowIf.Argument.IsNull(projectProducts);

        var builder = new SortedList<CategorizedProductWithViews>(_comparer);

        foreach (var standardProduct in _programProducts.Products)
        {
            foreach (var view in standardProduct.Views)
            {
                // Without a predicate every view is kept.
                if (_predicate != null && !_predicate(view))
                {
                    continue;
                }

                // A standard view counts as used when a project entry has the same product model
                // object and the same view data object id; this check scans the whole project list
                // for each view.
                bool isUsed = projectProducts.Any(t => t.ProductId.ModelObjectId == standardProduct.ProductId.ModelObjectId && t.ViewId.DataObjectId.Id == view.ViewId.DataObjectId.Id);
                // IsEnabled is the inverse of isUsed, so used views stay in the list but cannot be
                // picked.
                builder.Add(new(standardProduct.ProductId, view.ViewId, standardProduct.Name, _categoryName, isUsed == false));
            }
        }

        return builder;
    }
}
