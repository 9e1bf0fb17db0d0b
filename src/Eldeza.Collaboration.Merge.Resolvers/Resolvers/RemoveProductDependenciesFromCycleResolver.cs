/*
 * Breaks a cycle among product dependencies by removing the listed edges. For each edge, both
 * products are loaded. Every instance of the nested product that the dependent product holds is
 * then removed from the dependent product.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class
    RemoveProductDependenciesFromCycleResolver
        : IMergeConflictResolver<RemoveProductDependenciesFromCycleResolutionData>
{
    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess,
        RemoveProductDependenciesFromCycleResolutionData resolutionData)
    {
        Guard.ThrowIf.Argument.IsNull(resolutionData);
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);

        // Example: an edge with DependentProduct A and NestedProduct B removes each instance of B
        // held by A, while B itself and instances of B in other products stay. An empty edge list
        // changes nothing.
        foreach (var edge in resolutionData.EdgesToRemove)
        {
            var dependentProduct =
                repositoryAccess
                    .RepositoryAccess
                    .GetProduct(
                        edge.DependentProduct,
                        ObjectAccessStrategy.Available);

            var nestedProduct =
                repositoryAccess
                    .RepositoryAccess
                    .GetProduct(
                        edge.NestedProduct,
                        ObjectAccessStrategy.Available);

            // Both products are loaded fresh for every edge, even when several edges share a
            // product.
            foreach (
                var instance in
                dependentProduct
                    .GetInstancesOfProduct(nestedProduct, false))
            {
                dependentProduct.RemoveProductInstance(instance);
            }
        }
    }
}
