using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductCategorization.Data;
using Eldeza.ProductCategorization.Ui.Converters;
using Prisarix.Common.Guard;

namespace Eldeza.ProductCategorization.Ui;

/// <summary>
/// Класс, реализующий порождение <see cref="IEnumerable{T}"/> с <see cref="CategorizedProduct"/>.
/// </summary>
public sealed class CategorizedProductsBuilder
{
    private readonly string _categoryName;
    private CategorizedProduct? _emptyElement;
    private ModelId? _excludeId;
    private IReadOnlyList<IDataCacheEntry<IProductData>> _productEntries = Array.Empty<IDataCacheEntry<IProductData>>();

    /// <summary>
    /// Создает объект с заданным именем группы.
    /// </summary>
    /// <param name="name">Имя группы классификатора.</param>
    /// <exception cref="ArgumentNullException">Значение <paramref name="name"/> равно <see langword="null"/>.</exception>
    public CategorizedProductsBuilder([Localizable(false)] string name)
    {
        ThrowIf.Argument.IsNull(name);

        _categoryName = name;
    }

    /// <summary>
    /// Устанавливает значение первого элемента последовательности, возвращаемой построителем.
    /// </summary>
    /// <param name="data">Контент, который будет установлен в качестве первого объекта возвращаемой последовательности.</param>
    /// <returns>
    /// Указатель будет перезаписан при последующих вызовах того же метода.
    /// </returns>
    /// <exception cref="ArgumentNullException">Значение <paramref name="data"/> равно <see langword="null"/>.</exception>
    public CategorizedProductsBuilder SetEmptyElement(string data)
    {
        ThrowIf.Argument.IsNull(data);

        // The empty element carries RepositoryObjectId.Empty so it is never confused with a real
        // product; a repeated call replaces it rather than adding a second one.
        _emptyElement = new CategorizedProduct(RepositoryObjectId.Empty, _categoryName, data);

        return this;
    }

    /// <summary>
    /// Устанавливает объект <paramref name="products"/> с диапазоном продуктов для которого будет порождение <see cref="CategorizedProduct"/>.
    /// </summary>
    /// <param name="products">Продукт из которого будет формироваться <see cref="CategorizedProduct"/>.</param>
    /// <returns>
    /// Указатель будет перезаписан при последующих вызовах того же метода.
    /// </returns>
    /// <exception cref="ArgumentNullException">Значение <paramref name="products"/> равно <see langword="null"/>.</exception>
    public CategorizedProductsBuilder SetProducts(IProductsWithFamilyData products)
    {
        ThrowIf.Argument.IsNull(products);

        // Only the entry list is kept; a later call replaces it, and until one is made the builder
        // yields no products.
        _productEntries = products.Products;

        return this;
    }

    /// <summary>
    /// Устанавливает исключаемый объект.
    /// </summary>
    /// <param name="id">Исключаемый объект.</param>
    /// <returns>
    /// Указатель будет перезаписан при последующих вызовах того же метода.
    /// </returns>
    public CategorizedProductsBuilder Exclude(ModelId id)
    {
        // Only one id is held; a later call replaces the earlier exclusion.
        _excludeId = id;
        return this;
    }

    /// <summary>
    /// Порождает последовательность объектов <see cref="CategorizedProduct"/>.
    /// </summary>
    /// <returns>Порожденный объект <see cref="IEnumerable{T}"/> с <see cref="CategorizedProduct"/>.</returns>
    public IEnumerable<CategorizedProduct> Build()
    {
        // The optional leading element comes first, ahead of every product, and is omitted
        // entirely when no empty element was set.
        IEnumerable<CategorizedProduct> emptySeq = EmptyElement();
        IEnumerable<IDataCacheEntry<IProductData>> productsWithoutExclude = _productEntries;

        // With no exclusion set, every entry passes through unfiltered; the filter compares model
        // ids, so every entry sharing that model is dropped.
        if (_excludeId != null)
        {
            productsWithoutExclude = productsWithoutExclude.Where(p => _excludeId != p.Id.DataObjectId.ModelId);
        }

        // The result is lazy: the exclusion filter and the conversion run on each enumeration, and
        // read the builder fields as they are at that moment.
        return emptySeq.Concat(productsWithoutExclude.ToCategorizedProducts(_categoryName));
    }

    private IEnumerable<CategorizedProduct> EmptyElement()
    {
        if (_emptyElement != null)
        {
            yield return _emptyElement;
        }
    }
}
