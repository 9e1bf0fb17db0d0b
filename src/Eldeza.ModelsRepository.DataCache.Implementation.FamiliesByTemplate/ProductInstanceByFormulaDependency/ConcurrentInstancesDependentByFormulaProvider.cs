/*
 * Builds, for a set of changed product instances, a set holding those instances and every product
 * instance nested under them. The nested instances are found by a preorder walk of each changed
 * instance through IProductTraverser. Two public overloads feed one gathering method. One starts
 * from given instance ids, the other from the instances in a product's NestedInstances. Results
 * collect in a single ConstantSet builder, which becomes the returned set at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.Constant.Set;

#nullable enable

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ProductInstanceByFormulaDependency;

[Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class ConcurrentInstancesDependentByFormulaProvider:
    IConcurrentInstancesDependentOnProductByFormulaProvider,
    IConcurrentInstancesDependentOnProductInstanceByFormulaProvider
{
    private readonly IProductTraverser _productTraverser;

    public ConcurrentInstancesDependentByFormulaProvider(
        IProductTraverser productTraverser)
    {
        Guard.ThrowIf.Argument.IsNull(productTraverser, nameof(productTraverser));

        _productTraverser = productTraverser;
    }

    public ConstantSet<ProductInstanceId> GetChangedAndDependentProductInstances(IRepositoryReadConnection connection, IReadOnlyProduct product, IEnumerable<ProductId> changedDependencies)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

        // Seeds the gathering from the ids of the instances in product.NestedInstances.
        var instancesIdsToUpdate = GatherChangedAndDependentProductInstanceIds(connection, product.NestedInstances.Select(instance => instance.Id));

        return instancesIdsToUpdate;
    }

    public ConstantSet<ProductInstanceId> GetChangedAndDependentProductInstances(IRepositoryReadConnection connection, IReadOnlyProduct product, IEnumerable<ProductInstanceId> changedDependencies)
    {
        Guard.ThrowIf.Argument.IsNull(changedDependencies, nameof(changedDependencies));
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

        // Seeds the gathering directly from the given ids. An empty sequence yields an empty set.
        var instancesIdsToUpdate = GatherChangedAndDependentProductInstanceIds(connection, changedDependencies);

        return instancesIdsToUpdate;
    }

    private ConstantSet<ProductInstanceId> GatherChangedAndDependentProductInstanceIds(IRepositoryReadConnection connection, IEnumerable<ProductInstanceId> changedInstanceIds)
    {
        var productInstancesIdsToUpdateBuilder = ConstantSet.CreateBuilder<ProductInstanceId>();

        foreach (var changedId in changedInstanceIds)
        {
            // An id already in the builder was reached by an earlier walk, so its subtree is
            // already gathered and the walk is skipped. An id the connection cannot resolve adds
            // nothing, not even itself, because ids are added only inside the walk.
            if(!productInstancesIdsToUpdateBuilder.Contains(changedId) 
                && connection.TryGetProductInstance(changedId, out var instance))
            {
                _productTraverser.PreorderTraversal(
                    instance,
                    nestedProductInstanceComposition =>
                    {
                        if (nestedProductInstanceComposition is IReadOnlyProductInstance nestedProductInstance)
                        {                            
                            // Add returns false for an id already present, and
                            // SkipCurrentWithNestedNodes then prunes that subtree. Example: if
                            // changed instances A and B both contain nested C, the walk from B
                            // stops at C instead of revisiting C's children.
                            if (productInstancesIdsToUpdateBuilder.Add(nestedProductInstance.Id) == false)
                            {
                                return PreOrderTraverseControlFlowStatement.SkipCurrentWithNestedNodes;
                            }

                            return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
                        }
                        // Composition nodes that are not product instances are not recorded, but
                        // their children are still walked.
                        return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
                    });
            }
        }

        return productInstancesIdsToUpdateBuilder.MoveToConstant();
    }
}
