/*
 * Assembles the data for a cyclic dependency among products. It first loads the data of every
 * product id in the conflict's cycle. It then walks each dependency of the cycle, reads the
 * dependent product, and collects data for those of its nested instances that belong to the nested
 * product. The products and the per-product instance lists are packaged with the cycle into the
 * conflict data. The traversal callback is static and receives its inputs through a context tuple
 * instead of capturing locals.
 */
#region Usings

using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Eldeza.Collaboration.Merge.Data.Conflicts.ProductCyclicDependency;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.ProductInstance;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

#endregion

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.ProductCyclicDependency
{
    /// <exclude />
    [Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(Eldeza.Core.Container.LifetimeScopes.IMergeSessionLifetimeTag))]
    [SuppressMessage("ReSharper", "UnusedType.Global", Justification = "Will be registered in DI")]
    internal sealed class ConcurrentProductCyclicDependencyConflictDataProvider
        : IConcurrentSpecificMergeConflictDataProvider<ProductCyclicDependencyConflict, ProductCyclicDependencyConflictData>
    {
        #region Fields

        /// <summary>
        /// Supplies product data for each product id in the cycle.
        /// </summary>
        private readonly Product.IConcurrentProductDataProvider _productDataProvider;
        /// <summary>
        /// Converts each matching nested instance into instance data.
        /// </summary>
        private readonly ProductInstance.IConcurrentProductInstanceDataProvider _instanceDataProvider;

        #endregion

        #region Constructors

        public ConcurrentProductCyclicDependencyConflictDataProvider(Product.IConcurrentProductDataProvider productDataProvider,
            ProductInstance.IConcurrentProductInstanceDataProvider instanceDataProvider)
        {
            // Both null checks run before either field is assigned.
            Guard.ThrowIf.Argument.IsNull(instanceDataProvider, nameof(instanceDataProvider));
            Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));

            _productDataProvider = productDataProvider;
            _instanceDataProvider = instanceDataProvider;
        }

        #endregion

        #region Public methods

        [SuppressMessage("ReSharper", "ConvertToLocalFunction", Justification = "Closure overhead")]
        public ProductCyclicDependencyConflictData GetData(IMergeRepositoryReadAccess readAccess, ProductCyclicDependencyConflict conflict)
        {
            Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            // The cycle supplies both the product ids and the dependencies walked below.
            ProductsCycleNotClosed cycle = conflict.Cycle;

            // Keys are the cycle's product ids. Each value is that product's data, read through
            // the repository access.
            var products = cycle.ProductIds.ToConstantDictionary(productId => productId, productId => _productDataProvider.GetData(productId, readAccess.RepositoryAccess));
            // Sized by the number of product ids in the cycle and filled during the traversal
            // below.
            var productInstances = ConstantDictionary.CreateBuilder<ModelId, ConstantList<IProductInstanceData>>(cycle.ProductIds.Count);

            // Take a dependency whose dependent product is P and whose nested product is Q. The
            // instances inside P that are instances of Q are converted and stored under key Q.
            // Because the lambda is static, readAccess, the builder and the instance provider
            // travel in the context tuple.
            cycle.Traverse(
                static (productDependency, context) =>
                {
                    (IMergeRepositoryReadAccess readAccess, var productInstances, IConcurrentProductInstanceDataProvider instanceDataProvider) = context;
                    // The dependent product is read with Any access. Only its nested
                    // instances of the nested product are kept, and when none match the entry is
                    // an empty list.
                    ConstantList<IProductInstanceData> instances = readAccess.RepositoryAccess
                        .GetProduct(productDependency.DependentProduct, ObjectAccessStrategy.Any)
                        .NestedInstances
                        .Where(i => IsInstanceOfProduct(i, productDependency.NestedProduct))
                        .Select(i => instanceDataProvider.GetData(i, readAccess.RepositoryAccess))
                        .ToConstantList();
                    // Keyed by the nested product, not the dependent one.
                    productInstances.Add(productDependency.NestedProduct, instances);
                    // Continue is returned for every dependency, so this callback never ends the
                    // traversal early.
                    return ProductsCycleTraverseControlFlowStatement.Continue;
                },
                (readAccess, productInstances, _instanceDataProvider));
            // The builder becomes a constant dictionary and is combined with the cycle and the
            // product data.
            return new ProductCyclicDependencyConflictData(new ProductsCycleData(cycle, products, productInstances.MoveToConstant()));
        }

        #endregion
        
        #region Private methods

        /// <summary>
        /// Matches by comparing the product id of the instance's product with Equals.
        /// </summary>
        private static bool IsInstanceOfProduct(IReadOnlyProductInstance instance, ModelId productId)
        {
            return instance.Product.ProductId.Equals(productId);
        }

        #endregion
    }
}
