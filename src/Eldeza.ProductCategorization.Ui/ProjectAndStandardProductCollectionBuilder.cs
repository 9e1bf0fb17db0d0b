using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ProductCategorization.Data;
using Eldeza.ProductCategorization.Ui.Converters;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ProductCategorization.Ui;

/// <summary>
/// Построитель продуктов иежду продуктами проекта и программы.
/// </summary>
public sealed class ProjectAndStandardProductCollectionBuilder
{
    private ModelId? _excludeId;
    private ConstantList<IProgramProductData>? _standardProductsDatas;
    private CategorizedProductsBuilder? _projectProductsBuilder;
    private string? _standardCategoryName;
    private IComparer<CategorizedProduct>? _comparer;

    /// <summary>
    /// Задает продукты проекта.
    /// </summary>
    /// <param name="groupBuilder">Построитель продуктов проекта с поддержкой группировки.</param>
    /// <returns>
    /// Построитель продуктов проекта и программы.
    /// </returns>
    /// <exception cref="ArgumentNullException">Значение <paramref name="groupBuilder"/> <see langword="null"/>.</exception>
    public ProjectAndStandardProductCollectionBuilder SetProjectProducts(CategorizedProductsBuilder groupBuilder)
    {
        ThrowIf.Argument.IsNull(groupBuilder);
        _projectProductsBuilder = groupBuilder;
        return this;
    }

    /// <summary>
    /// Задает стандартные продукты программы.
    /// </summary>
    /// <param name="clientRepository">Репозиторий стандартных продуктов.</param>
    /// <returns>
    /// Построитель продуктов проекта и программы.
    /// </returns>
    /// <exception cref="ArgumentNullException">Значение <paramref name="clientRepository"/> <see langword="null"/>.</exception>
    public ProjectAndStandardProductCollectionBuilder SetStandardProducts<TFamily>(IConcurrentClientRepository clientRepository)
        where TFamily : class, IPredefinedFamilyFacade
    {
        ThrowIf.Argument.IsNull(clientRepository);
        _standardProductsDatas = clientRepository.GetStandardProductsWithFamilyData<TFamily>().Products;
        return this;
    }

    /// <summary>
    /// Задает компаратор.
    /// </summary>
    /// <param name="comparer">Компаратор.</param>
    /// <returns>
    /// Построитель продуктов проекта и программы.
    /// </returns>
    /// <exception cref="ArgumentNullException">Значение <paramref name="comparer"/> <see langword="null"/>.</exception>
    public ProjectAndStandardProductCollectionBuilder SetComparer(IComparer<CategorizedProduct> comparer)
    {
        ThrowIf.Argument.IsNull(comparer);

        _comparer = comparer;
        return this;
    }

    /// <summary>
    /// Задает имя категории стандартных продуктов.
    /// </summary>
    /// <param name="standardCategoryName">Строка с именем категории.</param>
    /// <returns>
    /// Построитель продуктов проекта и программы.
    /// </returns>
    /// <exception cref="ArgumentNullException">Значение <paramref name="standardCategoryName"/> <see langword="null"/>.</exception>
    public ProjectAndStandardProductCollectionBuilder SetStandardCategoryName(string standardCategoryName)
    {
        ThrowIf.Argument.IsNull(standardCategoryName);
        _standardCategoryName = standardCategoryName;
        return this;
    }

    /// <summary>
    /// Исключает элемент с указанным идентификатором.
    /// </summary>
    /// <param name="id">Идентификатор объекта, который необходимо исключить.</param>
    /// <returns>
    /// Построитель продуктов проекта и программы.
    /// </returns>
    public ProjectAndStandardProductCollectionBuilder Exclude(ModelId id)
    {
        _excludeId = id;
        return this;
    }

    /// <summary>
    /// Порождает <see cref="ProjectAndStandardProductCollection">коллекцию представляющую продукты проекта и программы.</see>
    /// </summary>
    /// <returns>порожденную коллекцию представляющую продукты проекта и программы.</returns>
    public ProjectAndStandardProductCollection Build()
    {
        // With no project builder set, the project side is empty rather than null.
        var projectProduct = _projectProductsBuilder?.Build() ?? Enumerable.Empty<CategorizedProduct>();
        var standardProducts = Enumerable.Empty<CategorizedProduct>();

        if (_standardProductsDatas != null)
        {
            // The standard products are read through AsEnumerable, so the exclusion below filters
            // lazily and leaves the stored list unchanged.
            var standardWithoutExclude = _standardProductsDatas!.Value.AsEnumerable();

            if (_excludeId != null)
            {
                // The standard products are matched by the model id of the product id, so every
                // standard product of that model is left out.
                standardWithoutExclude = standardWithoutExclude.Where(p => _excludeId != p.ProductId.ModelId);
            }

            // The standard category name falls back to the standard components name when none was
            // set.
            standardProducts = standardWithoutExclude.ToCategorizedProducts(_standardCategoryName ?? Strings.StandardComponents);
        }

        // The exclusion is also applied to the project side here, on top of any exclusion set on
        // the project builder itself.
        if (_excludeId != null)
        {
            projectProduct = projectProduct.Where(p => _excludeId != p.RepositoryObjectId.ModelId);
        }

        // A null comparer is passed through as it is when SetComparer was never called.
        return new(projectProduct, standardProducts, _comparer);
    }
}
