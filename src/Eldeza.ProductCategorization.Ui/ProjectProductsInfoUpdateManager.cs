using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductCategorization.Data;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;

namespace Eldeza.ProductCategorization.Ui;

/// <summary>
/// Класс производящий обновление продуктов проекта для <see cref="ProjectAndStandardProductCollection">коллекции объединяющей продукты проекта и программы.</see>
/// </summary>
public sealed class ProjectProductsInfoUpdateManager
{
    private readonly string _groupName;
    private readonly ProjectAndStandardProductCollection _collection;
    private readonly ConstantSet<ModelId> _ignoredProducts;

    /// <summary>
    /// Создает объект <see cref="ProjectProductsInfoUpdateManager"/>
    /// </summary>
    /// <param name="collection">Коллекцию с продуктами проекта и программы.</param>
    /// <param name="groupName">Имя группы продуктов проекта.</param>
    /// <param name="ignoredProducts">Диапазон идентификаторов игнорируемых продуктов проекта.</param>
    /// <exception cref="ArgumentNullException">Значение <paramref name="groupName"/> равно <see langword="null"/>.</exception>
    /// <exception cref="ArgumentNullException">Значение <paramref name="collection"/> равно <see langword="null"/>.</exception>
    /// <exception cref="ArgumentException">Значение <paramref name="ignoredProducts"/> не корректно. </exception>

    public ProjectProductsInfoUpdateManager(ProjectAndStandardProductCollection collection, ConstantSet<ModelId> ignoredProducts, string groupName)
    {
        // ignoredProducts is a struct, so an uninitialised default instance is rejected here
        // instead of a null check.
        ThrowIf.Argument.IsStructNotInitialized(ignoredProducts.IsValid, nameof(ignoredProducts));
        ThrowIf.Argument.IsNull(collection);
        ThrowIf.Argument.IsNull(groupName);

        _ignoredProducts = ignoredProducts;
        _groupName = groupName;
        _collection = collection;
    }

    /// <summary>
    /// Создает объект <see cref="ProjectProductsInfoUpdateManager"/>
    /// </summary>
    /// <param name="collection">Коллекцию с продуктами проекта и программы.</param>
    /// <param name="groupName">Имя группы продуктов проекта.</param>
    /// <param name="ignoredProduct">Идентификатор игнорируемого продукта проекта.</param>
    /// <exception cref="ArgumentNullException">Значение <paramref name="groupName"/> равно <see langword="null"/>.</exception>
    /// <exception cref="ArgumentNullException">Значение <paramref name="collection"/> равно <see langword="null"/>.</exception>
    public ProjectProductsInfoUpdateManager(ProjectAndStandardProductCollection collection, ModelId ignoredProduct, string groupName)
    {
        ThrowIf.Argument.IsNull(collection);
        ThrowIf.Argument.IsNull(groupName);

        // The set is created with zero starting capacity and grows to hold the single ignored id.
        var builder = ConstantSet.CreateBuilder<ModelId>(0);
        builder.Add(ignoredProduct);

        _ignoredProducts = builder.MoveToConstant();
        _groupName = groupName;
        _collection = collection;
    }

    /// <summary>
    /// Устанавливает значение продуктов.
    /// </summary>
    /// <param name="entries">Список обновленных элементов репозитория.</param>
    /// <exception cref="ArgumentNullException">Значение <paramref name="entries"/> равно <see langword="null"/>.</exception>
    public void UpdateProjectProducts(IReadOnlyList<IDataCacheEntry<IProductData>> entries)
    {
        ThrowIf.Argument.IsNull(entries);

        foreach (var entry in entries)
        {
            // The default value is never read; TryGetData assigns value before it is used.
            IProductData value = default!;
            if (entry.TryGetData(out value))
            {
                // An entry already in the collection is removed when it has become ignored, and
                // otherwise has its name refreshed.
                if (_collection.ProjectContainsItem(entry.Id.DataObjectId.Id))
                {
                    if (_ignoredProducts.Contains(entry.Id.DataObjectId.ModelId))
                    {
                        RemoveProjectProduct(entry.Id.DataObjectId);
                    }
                    else
                    {
                        AddOrUpdateProjectProduct(entry);
                    }
                }
                else
                {
                    // A new entry is added only when it is not ignored; ignored new entries are
                    // skipped.
                    if (!_ignoredProducts.Contains(entry.Id.DataObjectId.ModelId))
                    {
                        AddOrUpdateProjectProduct(entry);
                    }
                }
            }
            else
            {
                // An entry whose data can no longer be read is treated as deleted and removed.
                RemoveProjectProduct(entry.Id.DataObjectId);
            }
        }
    }

    private void AddOrUpdateProjectProduct(IDataCacheEntry<IProductData> newEntry)
    {
        // The collection is checked again here, so this method is safe to call whether or not the
        // item is already present.
        if (_collection.ProjectContainsItem(newEntry.Id.DataObjectId.Id) == false)
        {
            _collection.Add(new(newEntry.Id.DataObjectId, _groupName, newEntry.GetProductName()));
            return;
        }

        // An existing item keeps its group and only its displayed name is replaced.
        _collection.UpdateItem(newEntry.Id.DataObjectId.Id, newEntry.GetProductName());
    }

    private void RemoveProjectProduct(RepositoryObjectId id)
    {
        _collection.RemoveItem(id);
    }
}
