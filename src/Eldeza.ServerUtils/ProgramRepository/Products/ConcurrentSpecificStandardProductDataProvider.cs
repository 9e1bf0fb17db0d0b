/*
 * Collects product data for a single predefined family type T. AddIfContainsFamily records a
 * product only when the product contains families of type T, and GetProducts returns a constant
 * snapshot of everything recorded so far. Adds and snapshots share one lock, so many threads can
 * add while readers still get consistent copies. FamilyFacadeType exposes T so that an aggregator
 * can key providers by family.
 */
namespace Eldeza.ServerUtils.ProgramRepository.Products;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

internal abstract class ConcurrentSpecificStandardProductDataProvider<T>
    : IConcurrentSpecificStandardProductDataProvider
    where T : class, IPredefinedFamilyFacade
{

    /// <summary>
    /// Returns the generic argument itself, for example ISystem for the system provider, so the
    /// value is fixed per subclass and never changes.
    /// </summary>
    public Type FamilyFacadeType => typeof(T);

    public bool AddIfContainsFamily(IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        // Добавляем только продукт, содержащий семейства-заглушки (а не семейства реальных компонент)
        if (product.ContainsPredefinedFamilies<T>())
        {
            // The id, name and views are gathered before taking the lock, so only the list append
            // is serialized.
            var id = product.Id;
            var name = product.GetProductName();
            var views = product.GetProgramViewDatas();
            var data = new ProgramProductData(id, name, views);
            lock (_syncRoot)
            {
                _products.Add(data);
            }
            return true;
        }
        return false;
    }

    public ConstantList<IProgramProductData> GetProducts()
    {
        lock (_syncRoot)
        {
            // The snapshot is taken under the same lock as Add, so it never observes a
            // half-finished append.
            return _products.ToConstant();
        }
    }

    // Список стандартных компонент соответствующего типа в репозитории
    private readonly ListWithCachedConstantState<IProgramProductData> _products = new();
    // Блокировка для добавления элемента в список
    private readonly object _syncRoot = new();
}
