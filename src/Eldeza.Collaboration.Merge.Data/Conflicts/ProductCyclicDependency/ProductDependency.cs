/*
 * One dependency edge: a dependent product and the product nested in it.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Conflicts.ProductCyclicDependency;

public readonly record struct ProductDependency(ModelId DependentProduct, ModelId NestedProduct);
