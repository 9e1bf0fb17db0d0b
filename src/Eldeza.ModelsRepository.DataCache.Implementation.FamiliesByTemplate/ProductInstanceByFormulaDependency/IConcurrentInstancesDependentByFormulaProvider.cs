using System.Collections.Generic;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ProductInstanceByFormulaDependency;

/// <summary>
/// Gives a product's changed instances with the instances nested in them, for changes named by <typeparamref name="TId"/>.
/// </summary>
internal interface IConcurrentInstancesDependentByFormulaProvider<in TId>
{
    /// <summary>
    /// The changed instances of the product and every instance nested in them.
    /// </summary>
    ConstantSet<ProductInstanceId> GetChangedAndDependentProductInstances(IRepositoryReadConnection connection, IReadOnlyProduct product,
        IEnumerable<TId> changedDependencies);
}
