using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ProductCategorization.Data;
using Prisarix.Common.Guard;

namespace Eldeza.ProductCategorization.Ui;

/// <summary>
/// Хелпер для <see cref="ProjectAndStandardProductCollectionBuilder">порождения коллекции проекта и программы.</see>
/// </summary>
public static class ProjectAndStandardProductCollectionBuilderHelper
{
    /// <summary>
    /// Создаёт коллекцию проекта и программы.
    /// </summary>
    /// <typeparam name="T">Семейство присутствующее в программе.</typeparam>
    /// <param name="clientRepository">Репозиторий программы.</param>
    /// <param name="projectProductsGetter">Делегат возвращающий продукты проекта.</param>
    /// <param name="targetProductId">Идентификатор продукта, который нужно исключить.</param>
    /// <returns>порожденную коллекцию.</returns>
    /// <exception cref="ArgumentNullException">Значение <paramref name="projectProductsGetter"/> равно <see langword="null"/>.</exception>
    /// <exception cref="ArgumentNullException">Значение <paramref name="clientRepository"/> равно <see langword="null"/>.</exception>
    public static ProjectAndStandardProductCollection CreateProductCollection<T>(
        IConcurrentClientRepository clientRepository,
        Func<IProductsWithFamilyData> projectProductsGetter,
        ModelId targetProductId)
        where T : class, IPredefinedFamilyFacade
    {
        ThrowIf.Argument.IsNull(projectProductsGetter);
        ThrowIf.Argument.IsNull(clientRepository);

        // The project getter is called once here, so the collection holds the products as they
        // were at this moment; later changes have to be applied through
        // ProjectProductsInfoUpdateManager.
        CategorizedProductsBuilder productsBuilder = new(Strings.ProjectComponents); ;
        productsBuilder.SetProducts(projectProductsGetter());

        ProjectAndStandardProductCollectionBuilder collectionBuilder = new();

        // The same target id is left out of both the project and the standard products.
        return collectionBuilder.SetProjectProducts(productsBuilder)
                                .SetStandardProducts<T>(clientRepository)
                                .Exclude(targetProductId)
                                .Build();
    }
}
