/*
 * Builds and caches the connection trees of a ventilation system for each product, and reuses the
 * last result when the inputs changed in ways that cannot alter the trees. Provide wires a
 * description router so that each product, together with its incut-point instances and its
 * single-equipment tree instances, reaches CreateProductStructure and then ReuseOrBuildTrees. The
 * per-product cache holds the last inputs, the structure and the tree region. On each call the
 * previous and current inputs are diffed, and the tree builder is asked whether any changed
 * element or incut instance may affect the trees. If none can, only the cross-section areas of
 * changed nodes are refreshed; otherwise everything is rebuilt.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.ConnectionTree;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.Ventilation.Descriptions;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.Ventilation.RouterProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ConnectionTreeProductRouterProvider : IConnectionTreeProductRouterProvider
{
    private readonly IConnectionTreeBuilder<IVentilationEquipmentForCalculations, ISystemEnterVentilationEquipment>
        _treeBuilder;
    /// <summary>
    /// Keyed by product id, so each product keeps its own last build for as long as this provider
    /// instance lives.
    /// </summary>
    private readonly ConcurrentDictionary<RepositoryObjectId, LastBuild> _lastBuilds = new();

    public ConnectionTreeProductRouterProvider(
        IConnectionTreeBuilder<IVentilationEquipmentForCalculations, ISystemEnterVentilationEquipment> treeBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(treeBuilder);

        _treeBuilder = treeBuilder;
    }

    public IProductDescriptionRouter<ProductVentilationSystemStructure> Provide(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        // The lightweight filter keeps only instances with exactly one ventilation equipment,
        // which is what later calls to VentilationEquipment.First() rely on.
        return router
            .ForProducts<IProductWithChecks>()
            .With(selector => selector.SelectInstances<IInstanceWithSurfaceIncutPoints>())
            .With(selector => selector.SelectInstances<IInstanceForVentilationTreeBuild>()
                .WhereLightweight(data => data.VentilationEquipment.Count == 1))
            .Select(data => this.CreateProductStructure(data));
    }

    /// <summary>
    /// Returns the cached structure, patched if needed, when reuse is possible; otherwise it
    /// performs a full build and stores it as the new cache entry.
    /// </summary>
    private VentilationSystemStructure ReuseOrBuildTrees(RepositoryObjectId product, TreeInputs inputs)
    {
        try
        {
            if (_lastBuilds.TryGetValue(product, out var previous)
                && this.TryReuseStructure(previous, inputs, out var reusedStructure))
            {
                // The region is kept from the last full build, because reuse is only allowed when
                // no change could alter tree topology. Inputs are replaced so that the next call
                // diffs against this call's data.
                _lastBuilds[product] = previous with { Inputs = inputs, Structure = reusedStructure };
                return reusedStructure;
            }

            // A full build derives the region from the new structure, and node areas are computed
            // only for elements that are nodes of that region.
            var structure = this.BuildTrees(inputs.Elements, inputs.IncutInstances);
            var region = new ConnectionTreeRegion(structure);
            var areas = CreateNodeAreas(inputs.Elements, region);
            var result = new VentilationSystemStructure(structure, areas);

            _lastBuilds[product] = new LastBuild(inputs, result, region);
            return result;
        }
        catch
        {
            // Any failure, including duplicate ids thrown by the dictionaries built during
            // diffing, drops the cache entry so that the next call starts from a full build.
            _lastBuilds.TryRemove(product, out _);
            throw;
        }
    }

    /// <summary>
    /// Reuse fails as soon as any element change or incut change may affect the trees. Otherwise
    /// the previous structure is returned with refreshed areas for changed nodes that are still
    /// tree-neutral.
    /// </summary>
    private bool TryReuseStructure(
        LastBuild previous,
        TreeInputs current,
        [NotNullWhen(true)] out VentilationSystemStructure? structure)
    {
        var changedNodes = new List<IInstanceForVentilationTreeBuild>();
        // Elements are checked first. If that check bails out, changedNodes may be partly filled,
        // but it is then discarded.
        if (this.HasElementChangeAffectingTrees(previous, current, changedNodes)
            || HasChangeAffectingTrees(previous.Inputs.IncutInstances, current.IncutInstances,
                changed => this.DoesIncutChangeAffectTrees(previous.Region, changed.Id, previous.Inputs, current)))
        {
            structure = null;
            return false;
        }

        structure = WithChangedNodeAreas(previous.Structure, changedNodes);
        return true;
    }

    /// <summary>
    /// Returns true when any added, removed or replaced element may affect the trees. Tree-neutral
    /// replacements of existing region nodes are collected in changedNodes.
    /// </summary>
    private bool HasElementChangeAffectingTrees(
        LastBuild previous,
        TreeInputs current,
        List<IInstanceForVentilationTreeBuild> changedNodes)
    {
        // The same collection instance means nothing changed, so the diff is skipped.
        if (ReferenceEquals(previous.Inputs.Elements, current.Elements))
        {
            return false;
        }

        // Diffing uses item equality, so an element replaced by a new object shows up in both
        // lists, once as new and once as removed.
        var newElements = Except(current.Elements, previous.Inputs.Elements);
        var removedElements = Except(previous.Inputs.Elements, current.Elements);
        // Indexing by id pairs replacements. For example, with previous {A, B} and current {A,
        // B'}, where B' has B's id, equipment, transform and name, B' is tree-neutral and only its
        // areas may need refreshing.
        var currentById = newElements.ToDictionary(element => element.Id);
        var previousById = removedElements.ToDictionary(element => element.Id);

        foreach (IInstanceForVentilationTreeBuild element in newElements)
        {
            if (IsSameForTrees(previousById.GetValueOrDefault(element.Id), element))
            {
                // Only elements that are tree nodes carry stored areas, so other neutral
                // replacements need no follow-up.
                if (previous.Region.ContainsNode(element.Id))
                {
                    changedNodes.Add(element);
                }

                continue;
            }

            // The element is checked against the current inputs, so that its current incut points
            // are used.
            if (this.MayAffectTrees(previous.Region, element, current))
            {
                return true;
            }
        }

        foreach (IInstanceForVentilationTreeBuild element in removedElements)
        {
            // A removed element with a neutral replacement was already handled above. Otherwise
            // the element is checked against the previous inputs, where it and its incut points
            // existed.
            if (!IsSameForTrees(currentById.GetValueOrDefault(element.Id), element)
                && this.MayAffectTrees(previous.Region, element, previous.Inputs))
            {
                return true;
            }
        }

        return false;
    }

    private static bool HasChangeAffectingTrees<T>(
        IReadOnlyCollection<T> previous,
        IReadOnlyCollection<T> current,
        Func<T, bool> mayChangeAffectTrees)
    {
        if (ReferenceEquals(previous, current))
        {
            return false;
        }

        // Checks the symmetric difference. An item counts as changed whether it was added, removed
        // or replaced by an unequal object.
        return Except(current, previous).Any(mayChangeAffectTrees)
            || Except(previous, current).Any(mayChangeAffectTrees);
    }

    /// <summary>
    /// Keeps the order of source. Membership uses the excluded collection's own set when it already
    /// is one, and otherwise a hash set with default equality.
    /// </summary>
    private static List<T> Except<T>(IReadOnlyCollection<T> source, IReadOnlyCollection<T> excluded)
    {
        IReadOnlySet<T> excludedSet = AsSet(excluded);
        var result = new List<T>();
        foreach (T item in source)
        {
            if (!excludedSet.Contains(item))
            {
                result.Add(item);
            }
        }

        return result;
    }

    /// <summary>
    /// An incut change matters if the instance is a tree node, or if its element may affect the
    /// trees with either the current or the previous incut points.
    /// </summary>
    private bool DoesIncutChangeAffectTrees(
        ConnectionTreeRegion region,
        ProductInstanceId instance,
        TreeInputs previous,
        TreeInputs current)
    {
        if (region.ContainsNode(instance))
        {
            return true;
        }

        // The current inputs supply the incut points that now apply to the element.
        if (current.FindElement(instance) is { } currentElement
            && this.MayAffectTrees(region, currentElement, current))
        {
            return true;
        }

        return previous.FindElement(instance) is { } previousElement
               && this.MayAffectTrees(region, previousElement, previous);
    }

    /// <summary>
    /// Two elements are tree-equivalent when they share the same equipment object, an equal
    /// transformation and an ordinally equal name. Cross-section areas are deliberately not
    /// compared here, because WithChangedNodeAreas refreshes them.
    /// </summary>
    private static bool IsSameForTrees(
        IInstanceForVentilationTreeBuild? other,
        IInstanceForVentilationTreeBuild element)
    {
        return other is not null
               && ReferenceEquals(
                   other.VentilationEquipment.First(),
                   element.VentilationEquipment.First())
               && other.TransformationMatrix.Transformation.Equals(element.TransformationMatrix.Transformation)
               && string.Equals(other.Name.Name, element.Name.Name, StringComparison.Ordinal);
    }

    private bool MayAffectTrees(
        ConnectionTreeRegion region,
        IInstanceForVentilationTreeBuild element,
        TreeInputs inputs)
    {
        // Incut points are looked up by element id in the given inputs and are passed as null when
        // that id has no incut instance.
        return _treeBuilder.MayAffectTrees(
            region,
            CreateInstanceForTreeBuilding(element),
            inputs.FindIncutInstance(element.Id)?.IncutPoints.Points);
    }

    /// <summary>
    /// Uses the first equipment, which is the only one because of the filter in Provide.
    /// </summary>
    private static InstanceForConnectionTreeBuilding<IVentilationEquipmentForCalculations>
        CreateInstanceForTreeBuilding(IInstanceForVentilationTreeBuild element)
    {
        return new InstanceForConnectionTreeBuilding<IVentilationEquipmentForCalculations>(
            element.VentilationEquipment.First(),
            element.Id,
            element.TransformationMatrix.Transformation);
    }

    private static IReadOnlySet<T> AsSet<T>(IReadOnlyCollection<T> collection)
    {
        return collection as IReadOnlySet<T> ?? collection.ToHashSet();
    }

    /// <summary>
    /// Builds the trees from all single-equipment instances and the incut points keyed by instance
    /// id.
    /// </summary>
    private ConnectionTreeStructure BuildTrees(
        IReadOnlyCollection<IInstanceForVentilationTreeBuild> ventilationEquipments,
        IReadOnlyCollection<IInstanceWithSurfaceIncutPoints> instancesWithSurfaceIncutPoints)
    {
        var items = new List<InstanceForConnectionTreeBuilding<IVentilationEquipmentForCalculations>>(ventilationEquipments.Count);
        // Add throws on a duplicate instance id. Each entry records the transformation and name
        // used to build the trees.
        var modificationInfo = new Dictionary<ProductInstanceId, (TransformationMatrix Transformation, string Name)>(ventilationEquipments.Count);
        foreach (IInstanceForVentilationTreeBuild instance in ventilationEquipments)
        {
            items.Add(CreateInstanceForTreeBuilding(instance));
            modificationInfo.Add(
                instance.Id,
                (instance.TransformationMatrix.Transformation, instance.Name.Name));
        }

        return new ConnectionTreeStructure(
            _treeBuilder.Build(
                items,
                instancesWithSurfaceIncutPoints.ToConstantDictionary(
                    instance => instance.Id,
                    instance => instance.IncutPoints.Points)),
            modificationInfo);
    }

    /// <summary>
    /// Elements that are not tree nodes get no area entry.
    /// </summary>
    private static Dictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>> CreateNodeAreas(
        IReadOnlyCollection<IInstanceForVentilationTreeBuild> ventilationEquipments,
        ConnectionTreeRegion region)
    {
        var result = new Dictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>>();
        foreach (IInstanceForVentilationTreeBuild instance in ventilationEquipments)
        {
            if (region.ContainsNode(instance.Id))
            {
                result.Add(instance.Id, CreateAreas(instance));
            }
        }

        return result;
    }

    /// <summary>
    /// Copy-on-write: the area map is copied only when the first difference is found, and the
    /// original structure instance is returned when no areas differ.
    /// </summary>
    private static VentilationSystemStructure WithChangedNodeAreas(
        VentilationSystemStructure structure,
        IReadOnlyCollection<IInstanceForVentilationTreeBuild> changedNodes)
    {
        Dictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>>? changedAreas = null;
        foreach (IInstanceForVentilationTreeBuild instance in changedNodes)
        {
            IReadOnlyDictionary<ConnectionPointTag, Area> areas = CreateAreas(instance);
            if (!structure.Areas.TryGetValue(instance.Id, out IReadOnlyDictionary<ConnectionPointTag, Area>? current)
                || !AreAreasEqual(current, areas))
            {
                // The copy starts from every existing entry, so nodes that did not change keep
                // their areas.
                changedAreas ??= new Dictionary<ProductInstanceId, IReadOnlyDictionary<ConnectionPointTag, Area>>(structure.Areas);

                changedAreas[instance.Id] = areas;
            }
        }

        return changedAreas is null
            ? structure
            : structure with { Areas = changedAreas };
    }

    /// <summary>
    /// ToDictionary throws if two cross-section areas share a tag.
    /// </summary>
    private static IReadOnlyDictionary<ConnectionPointTag, Area> CreateAreas(
        IInstanceForVentilationTreeBuild instanceDescriptionWithVentilationEquipment)
        => instanceDescriptionWithVentilationEquipment.CrossSectionAreas.TaggedCrossSectionAreas
            .ToDictionary(a => a.Tag, a => a.CrossSectionArea);

    /// <summary>
    /// With equal counts and every left key found in right with an equal value, the two maps hold
    /// the same pairs.
    /// </summary>
    private static bool AreAreasEqual(
        IReadOnlyDictionary<ConnectionPointTag, Area> left,
        IReadOnlyDictionary<ConnectionPointTag, Area> right)
    {
        return left.Count == right.Count
               && left.All(pair => right.TryGetValue(pair.Key, out Area area) && area.Equals(pair.Value));
    }

    /// <summary>
    /// The router delivers nested tuples: the product sits innermost, the tree instances outermost,
    /// and the incut instances in between.
    /// </summary>
    private ProductVentilationSystemStructure CreateProductStructure((IReadOnlyCollection<IInstanceForVentilationTreeBuild> ventilationEquipment, (IReadOnlyCollection<IInstanceWithSurfaceIncutPoints> incutInstances, (None none, IProductWithChecks product) data) data) data) => new ProductVentilationSystemStructure(
            data.data.data.product,
            this.ReuseOrBuildTrees(data.data.data.product.Id, new TreeInputs(
                data.ventilationEquipment,
                data.data.incutInstances)));

    /// <summary>
    /// The region is the one computed from the last full build and is carried unchanged through
    /// reuses.
    /// </summary>
    private sealed record LastBuild(
        TreeInputs Inputs,
        VentilationSystemStructure Structure,
        ConnectionTreeRegion Region);

    /// <summary>
    /// Wraps the two input collections and builds id lookups lazily. Both lookups throw on
    /// duplicate ids the first time they are used.
    /// </summary>
    private sealed class TreeInputs
    {
        private Dictionary<ProductInstanceId, IInstanceForVentilationTreeBuild>? _elementsById;
        private Dictionary<ProductInstanceId, IInstanceWithSurfaceIncutPoints>? _incutInstancesById;

        public TreeInputs(
            IReadOnlyCollection<IInstanceForVentilationTreeBuild> elements,
            IReadOnlyCollection<IInstanceWithSurfaceIncutPoints> incutInstances)
        {
            Guard.ThrowIf.Argument.IsNull(incutInstances);
            Guard.ThrowIf.Argument.IsNull(elements);

            Elements = elements;
            IncutInstances = incutInstances;
        }

        public IReadOnlyCollection<IInstanceForVentilationTreeBuild> Elements { get; }
        public IReadOnlyCollection<IInstanceWithSurfaceIncutPoints> IncutInstances { get; }

        public IInstanceForVentilationTreeBuild? FindElement(ProductInstanceId instance)
        {
            // Built once per inputs object, and only when a diff first needs to look up an
            // element.
            _elementsById ??= Elements.ToDictionary(item => item.Id);
            return _elementsById.TryGetValue(instance, out IInstanceForVentilationTreeBuild? result)
                ? result
                : null;
        }

        public IInstanceWithSurfaceIncutPoints? FindIncutInstance(ProductInstanceId instance)
        {
            _incutInstancesById ??= IncutInstances.ToDictionary(item => item.Id);
            return _incutInstancesById.TryGetValue(instance, out IInstanceWithSurfaceIncutPoints? result)
                ? result
                : null;
        }
    }
}
