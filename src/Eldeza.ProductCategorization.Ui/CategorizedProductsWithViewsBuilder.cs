using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ProductCategorization.Ui;

/// <summary>
/// Построитель сгруппированного списка продуктов с видами.
/// </summary>
public sealed class CategorizedProductsWithViewsBuilder
{
    private ProjectProductsWithViewsBuilder? _projectBuilder;
    private ProgramProductsWithViewsBuilder? _programBuilder;

    /// <summary>
    /// Устанавливает продукты проекта.
    /// </summary>
    /// <param name="projectProducts">Продукты проекта.</param>
    /// <returns>
    /// Построитель перечня продуктов проекта.
    /// </returns>
    /// <exception cref="ArgumentNullException">Значение <paramref name="projectProducts"/> <see langword="null"/>.</exception>
    public IProductsWithViewsBuilder<IViewData> WithProjectProducts(IProductsWithFamilyData projectProducts)
    {
        ThrowIf.Argument.IsNull(projectProducts);

        // A repeated call replaces the previous project builder and its filter and category
        // settings.
        _projectBuilder = new(projectProducts);
        return _projectBuilder;
    }

    /// <summary>
    /// Устанавливает стандартные продукты программы.
    /// </summary>
    /// <param name="clientRepository">Репозиторий стандартных продуктов.</param>
    /// <returns>
    /// Построитель перечня продуктов программы.
    /// </returns>
    /// <exception cref="ArgumentNullException">Значение <paramref name="clientRepository"/> <see langword="null"/>.</exception>
    public IProductsWithViewsBuilder<IProgramViewData> WithProgramProducts<T>(IConcurrentClientRepository clientRepository)
        where T : class, IPredefinedFamilyFacade
    {
        ThrowIf.Argument.IsNull(clientRepository);

        _programBuilder = new(clientRepository.GetStandardProductsWithFamilyData<T>());
        return _programBuilder;
    }

    /// <summary>
    /// Порождает перечень продуктов для представления в списке.
    /// </summary>
    /// <returns>Сгруппированный список продуктов с видами для представления в списке.</returns>
    public IReadOnlyList<CategorizedProductWithViews> Build()
    {
        // Project views are built first because the program builder needs them to decide which
        // standard views are already used.
        var projectViews = _projectBuilder?.Build() ?? Array.Empty<CategorizedProductWithViews>();
        // Program views are built against the project list, so standard views already used in the
        // project come back with IsEnabled false.
        var programViews = _programBuilder?.Build(projectViews) ?? Array.Empty<CategorizedProductWithViews>();

        // Project entries come before program entries; each part is sorted on its own, so the
        // combined list is not sorted as a whole.
        List<CategorizedProductWithViews> disabled = new(projectViews.Count + programViews.Count);

        disabled.AddRange(projectViews);
        disabled.AddRange(programViews);

        return disabled;
    }
}
