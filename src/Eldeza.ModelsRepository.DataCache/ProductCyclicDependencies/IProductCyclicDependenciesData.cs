/*
 * Holds a parent product's name and the names of products forming cyclic dependencies with it; Add
 * extends that set.
 */
namespace Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;

/// <summary>
///     Зависимости изделия
/// </summary>
public interface IProductCyclicDependenciesData
{
    string ParentProductName { get; }

    IReadOnlySet<string> DependencyProductNames { get; }

    void Add(string cyclicProductName);
}
