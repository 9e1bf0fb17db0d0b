/*
 * Records data about template products. TryAdd turns a non-null product into ProgramProductData
 * from its id, name and filtered views and appends it, while GetProducts returns a constant
 * snapshot. Unlike the family-specific providers there is no family filter, and one lock guards
 * the list for both adds and snapshots.
 */
namespace Eldeza.ServerUtils.ProgramRepository.Products;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentTemplateProductDataProvider
    : IConcurrentTemplateProductDataProvider,
      IConcurrentReadWriteTemplateProductDataProvider
{
    public bool TryAdd(IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        // The product data is built outside the lock, so concurrent callers contend only for the
        // append.
        var id = product.Id;
        var name = product.GetProductName();
        var views = product.GetProgramViewDatas();
        var data = new ProgramProductData(id, name, views);
        lock (_syncRoot)
        {
            _templateData.Add(data);
        }
        // Every non-null product is appended, so the result is always true, and adding the same
        // product twice stores two entries.
        return true;
    }

    public ConstantList<IProgramProductData> GetProducts()
    {
        lock (_syncRoot)
        {
            return _templateData.ToConstant();
        }
    }

    // Список данных о компоненте шаблона и его видах
    private readonly ListWithCachedConstantState<IProgramProductData> _templateData = new();
    // Блокировка для добавления элемента в список
    private readonly object _syncRoot = new();
}
