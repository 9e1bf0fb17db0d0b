/*
 * Reads, for each requested instance id, a state describing how that object relates to the host
 * product's construction tree. An id outside the host's model, or one the repository cannot find,
 * is reported as not found. Otherwise the instance is classified by its product's role: a
 * construction, a product with its own construction tree, or a bindable object. For a bindable
 * object, the binding is looked up on its owner first, then an inherited binding, then its own
 * binding. Any construction id found is read as existing, removed with a name, or removed without
 * one. Roles are cached per product, so one reader reuses them across calls.
 */
using System.Collections.Generic;
using Eldeza.CommonValueObjects.Structures;
using Eldeza.Constructions.Commands;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using static Guard.ThrowIf;
using System;

namespace Eldeza.Constructions.CommandHandlers
{
    /// <summary>
    /// Reads the construction state of objects by their identifiers.
    /// </summary>
    /// <see cref="ObjectConstructionState" />
    internal sealed class ObjectConstructionStateReader
    {
        private readonly IRepositoryReadAccess _access;
        private readonly IReadOnlyProduct _hostProduct;
        /// <summary>
        /// Filled lazily by GetRole and never cleared, so each product's role is determined at most
        /// once per reader.
        /// </summary>
        private readonly Dictionary<ProductId, ProductRole> _rolesByProduct = new();

        internal ObjectConstructionStateReader(IRepositoryReadAccess access, IReadOnlyProduct hostProduct)
        {
            Argument.IsNull(access, nameof(access));
            Argument.IsNull(hostProduct, nameof(hostProduct));

            _access = access;
            _hostProduct = hostProduct;
        }

        /// <summary>
        /// Reads the construction state of objects by their identifiers.
        /// </summary>
        /// <param name="objectIds">Identifiers of instances to read the construction state of.</param>
        internal ConstantList<ObjectConstructionState> ReadStates(ConstantSet<ProductInstanceId> objectIds)
        {
            Argument.IsStructNotInitialized(objectIds.IsValid, nameof(objectIds));

            // The builder is sized to the set, and the result follows the set's enumeration order,
            // one state per id.
            var states = ConstantList.CreateBuilder<ObjectConstructionState>(objectIds.Count);

            foreach (var objectId in objectIds)
            {
                states.Add(ReadState(objectId));
            }

            return states.MoveToConstant();
        }

        private ObjectConstructionState ReadState(ProductInstanceId objectId)
        {
            // The model check runs first, so ids from another model never reach the repository
            // lookup.
            if (objectId.TopObjectId.ModelId != _hostProduct.Id.ModelId ||
                !_access.TryGetProductInstance(objectId, out var instance))
            {
                return ObjectConstructionState.NotFound(objectId);
            }

            var role = GetRole(instance.Product);

            // The default arm throws for any value outside the three roles.
            return role switch
            {
                ProductRole.Construction => ObjectConstructionState.Construction(instance.Id, instance.GetProductInstanceName()),
                ProductRole.ProductWithTree => ObjectConstructionState.InstanceWithTree(instance.Id, instance.GetProductInstanceName()),
                ProductRole.Bindable => ReadBindableState(instance),
                _ => throw new ArgumentOutOfRangeException(nameof(role), role, null)
            };
        }

        private ObjectConstructionState ReadBindableState(IReadOnlyProductInstance instance)
        {
            // A binding through an owner takes precedence, so the instance's own inherited or
            // written binding is not consulted when an owner is bound.
            if (ConstructionTreeObjects.TryFindBoundOwner(_hostProduct, instance.Id, out var owner, out var binding))
            {
                return ObjectConstructionState.BoundThroughOwner(instance.Id,
                                                                 instance.GetProductInstanceName(),
                                                                 owner.GetProductInstanceName(),
                                                                 ReadCurrentConstruction(binding));
            }

            var instanceName = instance.GetProductInstanceName();

            // The inherited binding is checked before the instance's own binding.
            if (ConstructionBindings.TryGetInheritedBinding(instance, out var inheritedBinding))
            {
                return ObjectConstructionState.InheritedBinding(instance.Id, instanceName, ReadCurrentConstruction(inheritedBinding));
            }

            // Without its own binding, the object is still reported as bindable, with no
            // construction.
            var construction = ConstructionTreeObjects.TryGetConstructionFromBinding(instance, out var constructionBinding)
                                ? ReadCurrentConstruction(constructionBinding)
                                : Optional<CurrentConstruction>.None;

            return ObjectConstructionState.Bindable(instance.Id, instanceName, construction);
        }

        private CurrentConstruction ReadCurrentConstruction(ProductInstanceId constructionId)
        {
            // The host product is searched first; a construction not in its tree is looked up in
            // the repository only to recover its name.
            return CurrentConstructions.Read(_access, _hostProduct, constructionId);
        }

        private ProductRole GetRole(IReadOnlyProduct product)
        {
            if (!_rolesByProduct.TryGetValue(product.Id, out var role))
            {
                role = DetermineRole(product);
                _rolesByProduct.Add(product.Id, role);
            }

            return role;
        }

        private static ProductRole DetermineRole(IReadOnlyProduct product)
        {
            // This check comes first, so a product with construction families is a construction
            // even if it also contains construction instances.
            if (product.ContainsPredefinedFamilies<IConstruction>())
            {
                return ProductRole.Construction;
            }

            if (!ConstructionNavigation.ContainsConstructionInstances(product))
            {
                return ProductRole.Bindable;
            }

            // A product containing construction instances has its own construction tree.
            return ProductRole.ProductWithTree;
        }

        private enum ProductRole
        {
            Construction,
            ProductWithTree,
            Bindable
        }
    }
}
