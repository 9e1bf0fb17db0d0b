/*
 * Caches the nested instances of one mapped product and serves them grouped by project and indexed
 * by product. All instances are read once in the constructor, so later additions or removals on
 * the product are not seen. A per-project group is filtered from that list on first request and
 * kept in a dictionary keyed by project Guid. Each group builds its product index only when first
 * queried. ProductInstanceMapper reads candidates through GetInstancesOfProduct, and the publisher
 * reads the project's full list through GetInstancesForProject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.Model.Graphic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Api.CollaborationRepository.Publishing;

internal sealed class NestedInstanceCache
{
    /// <summary>
    /// Facade and field ids of the project family, which IsProjectCompatible uses to read an
    /// instance's project id.
    /// </summary>
    private static readonly FamilyFacadeId ProjectFamilyId = new(Api.Model.Graphic.GraphicFamilies.ProjectGuid.Id.ToGuid());
    private static readonly DataValueFieldId ProjectIdFieldId = new(Api.Model.Graphic.GraphicFamilies.ProjectGuid.ProjectId.Id);

    private readonly InstanceGroup _allInstances;

    public NestedInstanceCache(ProductMap product)
    {
        Product = product;
        Guard.ThrowIf.Argument.IsNull(product);

        // The cast throws InvalidCastException if the repository product is not an
        // IProductInstanceComposition.
        _allInstances = new InstanceGroup(((IProductInstanceComposition)product.Product).NestedInstances.ToList());
    }

    public ProductMap Product { get; }

    private readonly Dictionary<Guid, InstanceGroup> _groupsByProject = new();

    public IReadOnlyList<IProductInstance> GetInstancesOfProduct(Api.Model.IReadOnlyExchangeProductInstance productInstance, IProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance);
        Guard.ThrowIf.Argument.IsNull(product);

        return GetGroup(productInstance).OfProduct(product);
    }

    public IReadOnlyList<IProductInstance> GetInstancesForProject(Guid projectId)
    {
        return GetGroup(projectId).All;
    }

    private InstanceGroup GetGroup(Api.Model.IReadOnlyExchangeProductInstance productInstance)
    {
        // if product instance has key property "ProjectGuid.ProjectId", use the group for that project
        if (productInstance.KeyProperties.HasValue(Api.Model.Graphic.GraphicFamilies.ProjectGuid.ProjectId))
            return GetGroup(productInstance.KeyProperties.GetValue(Api.Model.Graphic.GraphicFamilies.ProjectGuid.ProjectId));

        // otherwise, use the group for all instances
        return _allInstances;
    }

    private InstanceGroup GetGroup(Guid projectId)
    {
        // The factory keeps only the nested instances whose project family holds projectId.
        // Instances without that family belong to no project group but remain in the group of all
        // instances.
        return _groupsByProject.GetOrAdd(
            projectId,
            () => new InstanceGroup(_allInstances.All.Where(p => IsProjectCompatible(p, projectId)).ToList()));
    }

    private bool IsProjectCompatible(IProductInstance productInstance, Guid projectId)
    {
        var projectFamily = productInstance.FirstOrDefaultFamily(ProjectFamilyId);
        if (projectFamily is null) return false;

        return projectFamily.Value.GetProperty<Guid>(ProjectIdFieldId).Evaluate().Value == projectId;
    }

    private sealed class InstanceGroup
    {
        /// <summary>
        /// Null until OfProduct is first called.
        /// </summary>
        private Dictionary<IProduct, List<IProductInstance>>? _byProduct;

        public InstanceGroup(IReadOnlyList<IProductInstance> instances)
        {
            Guard.ThrowIf.Argument.IsNull(instances);

            All = instances;
        }

        public IReadOnlyList<IProductInstance> All { get; }

        public IReadOnlyList<IProductInstance> OfProduct(IProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product);

            _byProduct ??= BuildIndex();

            // An unknown product yields an empty array rather than null.
            return _byProduct.TryGetValue(product, out var result) ? result : Array.Empty<IProductInstance>();
        }

        private Dictionary<IProduct, List<IProductInstance>> BuildIndex()
        {
            // Reference equality keys products by object identity, so two distinct IProduct
            // objects that compare equal stay separate. Instances keep their order in All: for [a
            // of P1, b of P2, c of P1] the index is P1 → [a, c] and P2 → [b].
            Dictionary<IProduct, List<IProductInstance>> byProduct = new(ReferenceEqualityComparer.Instance);
            foreach (var instance in All)
            {
                if (!byProduct.TryGetValue(instance.Product, out var instances))
                {
                    instances = new List<IProductInstance>();
                    byProduct.Add(instance.Product, instances);
                }
                instances.Add(instance);
            }

            return byProduct;
        }
    }
}
