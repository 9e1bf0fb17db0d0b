using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Descriptions;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.RouterProviders;

/// <summary>
/// The constructions a product holds at any depth, by instance id: each with its path of construction names, its
/// product, whether it belongs to the product's own construction tree (it and all its owners are constructions) and,
/// for a level (a construction of the new level family), the level's plane in the product; and the instances that are no construction but hold a construction
/// tree of their own (an inserted product with constructions).
/// </summary>
public sealed class ConstructionIndex
{
    private readonly IReadOnlyDictionary<ProductInstanceId, ConstructionEntry> _constructions;
    private readonly IReadOnlySet<ProductInstanceId> _instancesWithTree;
    private readonly IReadOnlyList<ProductInstanceId> _rootConstructions;

    private ConstructionIndex(IReadOnlyDictionary<ProductInstanceId, ConstructionEntry> constructions,
        IReadOnlySet<ProductInstanceId> instancesWithTree, IReadOnlyList<ProductInstanceId> rootConstructions)
    {
        _constructions = constructions;
        _instancesWithTree = instancesWithTree;
        _rootConstructions = rootConstructions;
        RootConstructionsCount = rootConstructions.Count;
    }

    /// <summary>
    /// The number of the product's own top-level constructions.
    /// </summary>
    public int RootConstructionsCount { get; }

    /// <summary>
    /// Indexes the constructions among a product's instances.
    /// </summary>
    /// <param name="instances">The product's named instances, with their placements in their owners.</param>
    /// <param name="constructions">The instances that are constructions.</param>
    public static ConstructionIndex Create(IReadOnlyCollection<INamedInstanceWithTransformationDescription> instances,
        IReadOnlyCollection<IConstructionInstanceDescription> constructions)
    {
        Guard.ThrowIf.Argument.IsNull(instances, nameof(instances));
        Guard.ThrowIf.Argument.IsNull(constructions, nameof(constructions));

        var placements = new Dictionary<ProductInstanceId, TransformationMatrix>();
        foreach (var instance in instances)
        {
            placements[instance.Id] = instance.SpaceGraphicModel.Transformation;
        }

        var entries = new Dictionary<ProductInstanceId, ConstructionEntry>();
        var instancesWithTree = new HashSet<ProductInstanceId>();
        var rootConstructions = new List<ProductInstanceId>();
        // Owners come before what they hold, so an owner's path is known when its nested constructions are indexed.
        foreach (var construction in constructions.OrderBy(construction => construction.Id.ContextId.Length))
        {
            var id = construction.Id;
            var name = construction.ProductName.Name;
            ConstructionPath path;
            bool isInProductConstructionTree;
            if (id.IsContextEmpty)
            {
                rootConstructions.Add(id);
                path = ConstructionPath.CreateRoot(name);
                isInProductConstructionTree = true;
            }
            else if (entries.TryGetValue(OwnerOf(id), out var ownerConstruction))
            {
                path = ownerConstruction.Path.Append(name);
                isInProductConstructionTree = ownerConstruction.IsInProductConstructionTree;
            }
            else
            {
                // The owner is no construction: this construction is the root of the owner's own tree.
                instancesWithTree.Add(OwnerOf(id));
                path = ConstructionPath.CreateRoot(name);
                isInProductConstructionTree = false;
            }

            LevelPlane? levelPlane = null;
            if (typeof(INewLevel).IsAssignableFrom(construction.Construction.ActualFamilyType))
            {
                LevelPlane.TryCreate((TransformationMatrix)PlacementInProduct(placements, id), out levelPlane);
            }

            TransformationMatrix? placement = placements.ContainsKey(id) ? PlacementInProduct(placements, id) : null;

            entries[id] = new ConstructionEntry(construction.Construction.Id.ModelId, path, isInProductConstructionTree,
                levelPlane, placement);
        }

        return new ConstructionIndex(entries, instancesWithTree, rootConstructions);
    }

    /// <summary>
    /// The product's only root construction, if it has exactly one.
    /// </summary>
    public bool TryGetSingleRootConstruction(out ProductInstanceId rootInstanceId)
    {
        rootInstanceId = _rootConstructions.Count == 1 ? _rootConstructions[0] : default;
        return _rootConstructions.Count == 1;
    }

    /// <summary>
    /// The top-level instances that are no construction but hold a construction tree of their own.
    /// </summary>
    public IEnumerable<ProductInstanceId> SelectTopInstancesWithTree() =>
        _instancesWithTree.Where(instanceId => instanceId.IsContextEmpty);

    /// <summary>
    /// All indexed constructions in tree order: each construction followed by those it holds, depth first.
    /// </summary>
    public IReadOnlyList<(ProductInstanceId InstanceId, ConstructionEntry Entry)> SelectConstructionsInTreeOrder()
    {
        var children = _constructions.Keys
            .Where(id => !id.IsContextEmpty && _constructions.ContainsKey(OwnerOf(id)))
            .ToLookup(OwnerOf);
        var result = new List<(ProductInstanceId, ConstructionEntry)>(_constructions.Count);
        var pending = new Stack<ProductInstanceId>(_constructions.Keys
            .Where(id => id.IsContextEmpty || !_constructions.ContainsKey(OwnerOf(id)))
            .OrderByDescending(id => _constructions[id].Path, ConstructionPath.Comparer));
        while (pending.Count > 0)
        {
            var id = pending.Pop();
            result.Add((id, _constructions[id]));
            foreach (var child in children[id].OrderByDescending(child => _constructions[child].Path,
                         ConstructionPath.Comparer))
            {
                pending.Push(child);
            }
        }

        return result;
    }

    /// <summary>
    /// The construction of the given instance id, if the instance is one.
    /// </summary>
    public bool TryGetConstruction(ProductInstanceId instanceId, [MaybeNullWhen(false)] out ConstructionEntry construction) =>
        _constructions.TryGetValue(instanceId, out construction);

    /// <summary>
    /// Whether the instance is no construction but holds a construction tree of its own.
    /// </summary>
    public bool IsInstanceWithTree(ProductInstanceId instanceId) => _instancesWithTree.Contains(instanceId);

    private static ProductInstanceId OwnerOf(ProductInstanceId id) =>
        new(id.ContextId.GetTailContextId(), id.ContextId.TrimTail(1));

    private static TransformationMatrixStruct PlacementInProduct(
        IReadOnlyDictionary<ProductInstanceId, TransformationMatrix> placements, ProductInstanceId id)
    {
        var owners = new Stack<ProductInstanceId>();
        for (var current = id; ; current = OwnerOf(current))
        {
            owners.Push(current);
            if (current.IsContextEmpty)
            {
                break;
            }
        }

        // From the top-level instance down to the instance itself, each placement taken in its owner's frame.
        var placement = TransformationMatrixStruct.Identity;
        foreach (var owner in owners)
        {
            if (placements.TryGetValue(owner, out var own))
            {
                placement = placement * own;
            }
        }

        return placement;
    }

    /// <summary>
    /// One indexed construction.
    /// </summary>
    public sealed class ConstructionEntry
    {
        private readonly LevelPlane? _levelPlane;
        private readonly TransformationMatrix? _placement;

        internal ConstructionEntry(ModelId product, ConstructionPath path, bool isInProductConstructionTree,
            LevelPlane? levelPlane, TransformationMatrix? placement)
        {
            Product = product;
            Path = path;
            IsInProductConstructionTree = isInProductConstructionTree;
            _levelPlane = levelPlane;
            _placement = placement;
        }

        /// <summary>
        /// The construction's placement in the product, when the product's instances give it.
        /// </summary>
        public bool TryGetPlacement([MaybeNullWhen(false)] out TransformationMatrix placement)
        {
            placement = _placement;
            return placement is not null;
        }

        /// <summary>
        /// The construction's product.
        /// </summary>
        public ModelId Product { get; }

        /// <summary>
        /// The names from the root of the construction's tree down to it.
        /// </summary>
        public ConstructionPath Path { get; }

        /// <summary>
        /// Whether the construction belongs to the product's own construction tree.
        /// </summary>
        public bool IsInProductConstructionTree { get; }

        /// <summary>
        /// The plane of a level construction, in the product.
        /// </summary>
        public bool TryGetLevelPlane([MaybeNullWhen(false)] out LevelPlane levelPlane)
        {
            levelPlane = _levelPlane;
            return levelPlane is not null;
        }
    }
}
