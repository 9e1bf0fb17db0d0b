/*
 * Gathers every product instance found at any depth of a product's composition tree into an
 * InstancesCollection keyed by instance id. The injected traverser walks the tree in preorder, and
 * a callback descends into every node. Each node that is an IReadOnlyProductInstance becomes a
 * wrapper entry, and all entries read through one adapter over the given read access. The
 * dictionary builder is filled during the walk and frozen only after traversal returns. Apart from
 * the shared traverser, a Collect call keeps all of its state in locals, which matters because the
 * class comment says instances are created from several threads.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;
using Eldeza.TableView.DataProvider.Data;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.TableViews;

/// <summary>
/// Этот класс используется в многопоточном контексте выполнения: экземпляры создаются в несколько потоков.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductAnyLevelInstancesCollector
    : IConcurrentProductAnyLevelInstancesCollector
{
    /// <summary>Создаёт экземпляр.</summary>
    /// <param name="productTraverser">Обходчик.</param>
    public ConcurrentProductAnyLevelInstancesCollector(IProductTraverser productTraverser)
    {
        // The traverser is the only shared state; it is validated once so Collect can use it
        // without checks.
        Guard.ThrowIf.Argument.IsNull(productTraverser, nameof(productTraverser));

        _productTraverser = productTraverser;
    }

    /// <summary>Коллекционирует экземпляры для продукта с сортировкой.</summary>
    /// <param name="readAccess">Доступ на чтение.</param>
    /// <param name="product">Продукт.</param>
    /// <returns>Экземпляры для продукта с сортировкой.</returns>
    public InstancesCollection Collect(IRepositoryReadAccess readAccess, IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));

        // One adapter per call is shared by every wrapper created below, so all collected
        // instances read through this call's readAccess.
        var connectionAdapter = new RepositoryReadConnectionAdapter(readAccess);

        // The builder starts with capacity zero and grows as the callback adds instances.
        ConstantDictionary<InstanceId, IInstanceWithEveryFamily>.Builder instancesBuilder
            = ConstantDictionary.CreateBuilder<InstanceId, IInstanceWithEveryFamily>(0);

        _productTraverser.PreorderTraversal(
            product,
            composition =>
            {
                // Nodes that are not product instances add nothing, but the walk still descends
                // into them.
                if (composition is IReadOnlyProductInstance instance)
                {
                    // The key is the untyped form of the instance id, so lookups in the finished
                    // collection use InstanceId.
                    instancesBuilder.Add(
                        instance.Id.AsUntyped(),
                        RemoteProductInstanceWithEveryFamily.Create(connectionAdapter, instance));
                }

                // Every node returns VisitNestedNodes, so no subtree is skipped; for example, an
                // instance nested three levels down is still collected.
                return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
            },
            null);

        // The builder is frozen only after PreorderTraversal returns, so the collection holds
        // every instance the walk met.
        return new InstancesCollection(instancesBuilder.MoveToConstant());
    }

    /// <summary>
    /// This traverser performs the preorder walk for every Collect call.
    /// </summary>
    private readonly IProductTraverser _productTraverser;
}
