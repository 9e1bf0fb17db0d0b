using Eldeza.Constructions.Commands;
using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Products;
using static Guard.ThrowIf;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Constructions.CommandHandlers
{
    /// <summary>
    /// Maps an instance to a construction together with the construction bindings of its nested objects.
    /// </summary>
    /// <remarks>
    /// Nested objects that cannot be bound are skipped and returned for logging.
    /// </remarks>
    internal static class MappingWithNestedBindings
    {
        /// <summary>
        /// Maps an instance to its host construction, binds its nested objects to their target constructions and
        /// clears the bindings of the nested objects to unbind.
        /// </summary>
        /// <param name="hostProduct">A product a construction tree is in.</param>
        /// <param name="instanceToMap">A product instance to map.</param>
        /// <param name="mapping">A mapping of the instance and its nested objects.</param>
        /// <param name="skippedNestedObjects">The objects which are not bound to a construction.</param>
        /// <param name="errorDescription">An error description, if the instance itself cannot be mapped.</param>
        /// <returns> A value indicating whether the instance itself is mapped.</returns>
        internal static bool TryMap(IProduct hostProduct,
                                    IProductInstance instanceToMap,
                                    InstanceConstructionMapping mapping,
                                    SkippedObjects skippedNestedObjects,
                                    [MaybeNullWhen(true)] out string errorDescription)
        {
            // Every argument is required; a null fails before any change to the model.
            Argument.IsNull(hostProduct, nameof(hostProduct));
            Argument.IsNull(instanceToMap, nameof(instanceToMap));
            Argument.IsNull(mapping, nameof(mapping));
            Argument.IsNull(skippedNestedObjects, nameof(skippedNestedObjects));

            // If the instance itself cannot be mapped, nested objects are left untouched and the
            // error is returned.
            if (!ConstructionMappings.TryMapToHostConstruction(hostProduct, instanceToMap, mapping.HostConstructionId, out errorDescription))
            {
                return false;
            }

            // Binding runs before unbinding; a nested object in both sets ends up unbound.
            BindNestedObjects(hostProduct, instanceToMap, mapping.NestedBindingTargets, skippedNestedObjects);
            UnbindNestedObjects(instanceToMap, mapping.NestedBindingRemovals);
            return true;
        }

        private static void BindNestedObjects(IProduct hostProduct,
                                              IProductInstance instanceToMap,
                                              NestedConstructionBindingTargets nestedTargets,
                                              SkippedObjects skippedObjects)
        {
            foreach (var target in nestedTargets.Targets)
            {
                // Targets must name nested objects of this instance; anything else breaks the
                // mapping contract and throws.
                if (!instanceToMap.TryGetNestedInstance(target.SourceNestedInstanceId, out var nestedInstance))
                {
                    throw new InvalidOperationException("A nested binding target is a nested object of the instance to map");
                }

                // An object already bound to the target is skipped, so nothing is rewritten and it
                // is not reported.
                if (ConstructionTreeObjects.IsBoundTo(nestedInstance.AsReadOnly(), target.ConstructionId))
                {
                    continue;
                }

                if (ConstructionBindings.TryBindToConstruction(hostProduct, nestedInstance, target.ConstructionId, out var errorDescription))
                {
                    continue;
                }

                // The binding cannot be changed, so the object is skipped and returned for logging.
                skippedObjects.Add(Strings.NestedObjectBindingNotChanged(errorDescription), nestedInstance.GetProductInstanceName());
            }
        }

        private static void UnbindNestedObjects(IProductInstance instanceToMap,
                                                NestedConstructionBindingRemovals nestedRemovals)
        {
            foreach (var nestedInstanceId in nestedRemovals.SourceNestedInstanceIds)
            {
                // Removals likewise must name nested objects of this instance, or the contract is
                // broken and it throws.
                if (!instanceToMap.TryGetNestedInstance(nestedInstanceId, out var nestedInstance))
                {
                    throw new InvalidOperationException("A nested binding removal is a nested object of the instance to map");
                }

                // Only the binding written in the current context is cleared.
                ConstructionBindings.ClearBindingWrittenInCurrentContext(nestedInstance);
            }
        }
    }
}
