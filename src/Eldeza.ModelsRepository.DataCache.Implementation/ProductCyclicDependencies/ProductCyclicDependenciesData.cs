/*
 * Holds one parent product name and a thread-safe set of dependency names that grows through Add.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;
using Prisarix.Collections;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductCyclicDependencies;

internal sealed class ProductCyclicDependenciesData : IProductCyclicDependenciesData
{
    private readonly ConcurrentHashSet<string> _dependencies = new ConcurrentHashSet<string>();

    public ProductCyclicDependenciesData(string parentProductName)
    {
        Guard.ThrowIf.Argument.IsNull(parentProductName);
        ParentProductName = parentProductName;
    }

    public string ParentProductName { get; }

    /// <summary>
    /// Each read copies the current names into a new HashSet. Later Adds do not change a copy
    /// already returned.
    /// </summary>
    public IReadOnlySet<string> DependencyProductNames => _dependencies.ToHashSet();

    public void Add(string cyclicProductName)
    {
        Guard.ThrowIf.Argument.IsNull(cyclicProductName);
        // Adding a name already present leaves the set unchanged; the TryAdd result is ignored.
        _dependencies.TryAdd(cyclicProductName);
    }
}
