/*
 * Keeps construction bindings consistent after one product instance connects to another. If the
 * victim is bound to a construction, the connecting instance is bound to that same construction
 * inside the product of its top object's model. Otherwise the connecting instance's binding
 * written in the current context is cleared. There is one instance per matching project lifetime
 * scope.
 */
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Trace.ConnectToTraceHandler;

namespace Eldeza.Constructions.ProductInsertion;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentConstructionBindingAfterConnectionToTraceHandler :
    IConcurrentConnectionToTraceHandler
{
    public void Handle(
        RepositoryWriteAccess writeAccess,
        ProductInstanceId instanceThatConnectedId,
        ProductInstanceId victimId)
    {
        // If any of the three lookups fails, nothing is changed. The product is found by the model
        // id of the connecting instance's top object.
        if (!writeAccess.TryGetProductInstance(victimId, out var victim) ||
            !writeAccess.TryGetProductInstance(instanceThatConnectedId, out var instanceThatConnected) ||
            !writeAccess.TryGetProduct(
                instanceThatConnectedId.TopObjectId.ModelId, out var productInContext))
        {
            return;
        }

        // The early return needs both steps to succeed. An unbound victim or a failed bind falls
        // through to clearing.
        if (ConstructionTreeObjects.TryGetConstructionFromBinding(victim.AsReadOnly(), out var victimConstructionId) &&
            ConstructionBindings.TryBindToConstruction(
                productInContext,
                instanceThatConnected,
                victimConstructionId,
                out _))
        {
            return;
        }

        ConstructionBindings.ClearBindingWrittenInCurrentContext(instanceThatConnected);
    }
}
