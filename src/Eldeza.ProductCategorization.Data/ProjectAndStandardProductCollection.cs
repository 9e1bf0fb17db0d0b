using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ProductCategorization.Data;

/// <summary>
/// Наблюдаемая коллекция продуктов проекта, за которыми следуют стандартные продукты программы; каждая часть
/// упорядочена заданным компаратором (без него — в порядке добавления).
/// </summary>
public sealed class ProjectAndStandardProductCollection : ObservableCollection<CategorizedProduct>
{
    private readonly IComparer<CategorizedProduct>? _comparer;
    private int _projectCount;

    /// <summary>
    /// Создаёт коллекцию.
    /// </summary>
    /// <param name="projectProducts">Продукты проекта.</param>
    /// <param name="standardProducts">Стандартные продукты программы.</param>
    /// <param name="comparer">Компаратор продуктов внутри каждой части.</param>
    public ProjectAndStandardProductCollection(
        IEnumerable<CategorizedProduct> projectProducts,
        IEnumerable<CategorizedProduct> standardProducts,
        IComparer<CategorizedProduct>? comparer)
    {
        ThrowIf.Argument.IsNull(projectProducts);
        ThrowIf.Argument.IsNull(standardProducts);

        _comparer = comparer;

        foreach (var product in Order(projectProducts))
        {
            Items.Add(product);
            _projectCount++;
        }

        foreach (var product in Order(standardProducts))
        {
            Items.Add(product);
        }
    }

    /// <summary>
    /// Показывает, есть ли среди продуктов проекта продукт с идентификатором <paramref name="id" />.
    /// </summary>
    public bool ProjectContainsItem(ModelObjectId id) => IndexOfProjectItem(id) >= 0;

    /// <summary>
    /// Добавляет продукт проекта на его место среди продуктов проекта.
    /// </summary>
    /// <param name="product">Продукт проекта.</param>
    public new void Add(CategorizedProduct product)
    {
        ThrowIf.Argument.IsNull(product);

        var index = _projectCount;

        if (_comparer != null)
        {
            while (index > 0 && _comparer.Compare(this[index - 1], product) > 0)
            {
                index--;
            }
        }

        _projectCount++;
        InsertItem(index, product);
    }

    /// <summary>
    /// Заменяет выводимое имя продукта проекта с идентификатором <paramref name="id" />.
    /// </summary>
    public void UpdateItem(ModelObjectId id, string data)
    {
        ThrowIf.Argument.IsNull(data);

        var index = IndexOfProjectItem(id);

        if (index >= 0)
        {
            var product = this[index];
            RemoveProjectItemAt(index);
            Add(product with { Data = data });
        }
    }

    /// <summary>
    /// Удаляет продукт проекта с идентификатором <paramref name="id" />.
    /// </summary>
    public void RemoveItem(RepositoryObjectId id)
    {
        var index = IndexOfProjectItem(id.Id);

        if (index >= 0)
        {
            RemoveProjectItemAt(index);
        }
    }

    private void RemoveProjectItemAt(int index)
    {
        _projectCount--;
        RemoveAt(index);
    }

    private int IndexOfProjectItem(ModelObjectId id)
    {
        for (var i = 0; i < _projectCount; i++)
        {
            if (this[i].RepositoryObjectId.Id.Equals(id))
            {
                return i;
            }
        }

        return -1;
    }

    private IEnumerable<CategorizedProduct> Order(IEnumerable<CategorizedProduct> products) =>
        _comparer == null ? products : products.OrderBy(p => p, _comparer);
}
