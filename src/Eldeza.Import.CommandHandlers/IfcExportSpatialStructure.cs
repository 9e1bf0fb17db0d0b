/*
 * Turns a product's construction tree into IFC spatial containers (site, building, storey), writes
 * them to the project DTO builder, and keeps a lookup from construction id to container for
 * placing elements later. CreateAndWriteContainers visits the constructions root first. The root
 * always gets a container. Each later construction gets its own container only when its kind nests
 * deeper than its parent's container; otherwise it reuses that parent's container. After all
 * constructions are assigned, every container is written in creation order. TryGetContainer and
 * AttachToContainer then use the lookup dictionary, the site container and the builder captured at
 * construction. A product without a root construction yields an empty structure that writes
 * nothing.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions;
using Eldeza.Functional;
using Eldeza.Mesh;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Import.CommandHandlers;

/// <summary>
/// Builds <see cref="IfcExportSpatialContainer"/>s from constructions and indexes them by
/// <see cref="ProductInstanceId"/> for the traversal (descending) phase.
/// </summary>
internal sealed class IfcExportSpatialStructure
{
    /// <summary>
    /// Shared target of every write, both during container creation and in AttachToContainer.
    /// </summary>
    private readonly IfcProjectDataTransferObjectBuilder _ifcProjectDtoBuilder;
    /// <summary>
    /// Containers in creation order, with the root's container first. Because constructions are
    /// visited root first, a parent container always comes before its children, which the
    /// storey-to-building invariant in WriteContainer relies on.
    /// </summary>
    private readonly List<IfcExportSpatialContainer> _containers;
    /// <summary>
    /// Holds every construction of the tree: merged constructions map to the nearest ancestor
    /// container instead of their own.
    /// </summary>
    private readonly Dictionary<ProductInstanceId, IfcExportSpatialContainer> _containersByConstruction;
    /// <summary>
    /// Non-null only when the root construction's container is of kind Site; it is the last
    /// fallback in TryGetContainer.
    /// </summary>
    private readonly IfcExportSpatialContainer? _siteContainer;

    private IfcExportSpatialStructure(
        IfcProjectDataTransferObjectBuilder ifcProjectDtoBuilder,
        List<IfcExportSpatialContainer> containers,
        Dictionary<ProductInstanceId, IfcExportSpatialContainer> containersByConstruction,
        bool hasMergedNestings)
    {
        _ifcProjectDtoBuilder = ifcProjectDtoBuilder;
        _containers = containers;
        _containersByConstruction = containersByConstruction;
        HasMergedNestings = hasMergedNestings;
        // The first container is always the root's, so this checks the root's kind and not any
        // nested construction.
        var site = containers.FirstOrDefault();
        _siteContainer = site?.Kind == IfcSpatialKind.Site ? site : null;
        // The context depends only on whether any container exists, i.e. whether the product has a
        // root construction, not on the root's kind.
        RootAffiliationContext = site is null
            ? IfcExportConstructionAffiliationContext.ForComponentWithoutConstructionTree
            : IfcExportConstructionAffiliationContext.ForComponentWithConstructionTree;
    }

    public IfcExportConstructionAffiliationContext RootAffiliationContext { get; }

    /// <summary>
    /// <c>true</c> if a non-storey nesting received no standalone container and was merged
    /// into its parent.
    /// </summary>
    public bool HasMergedNestings { get; }

    public static IfcExportSpatialStructure CreateAndWriteContainers(
        IReadOnlyProduct product,
        IfcProjectDataTransferObjectBuilder ifcProjectDtoBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(ifcProjectDtoBuilder);

        // Without a root construction no container or relation is written, and TryGetContainer can
        // only ever fall back to the owner container.
        if (!product.TryGetRootConstruction(out var root))
        {
            return new IfcExportSpatialStructure(
                ifcProjectDtoBuilder, [], [], hasMergedNestings: false);
        }

        // Root-first order is required: AssignContainers looks up each construction's parent
        // container in the dictionary, which must already hold it.
        var constructionsRootFirst = root.SelectConstructionsInTree();
        var containersByConstruction = AssignContainers(
            product, constructionsRootFirst, out var containers, out var hasMergedNestings);

        var spatialStructure = new IfcExportSpatialStructure(
            ifcProjectDtoBuilder, containers, containersByConstruction, hasMergedNestings);
        // Writing comes after all assignments so that sibling paths, used for display names, are
        // computed over the complete container list.
        spatialStructure.WriteContainers();

        return spatialStructure;
    }

    /// <summary>
    /// Resolves an element's container by its host construction;
    /// <paramref name="ownerContainer"/> is the fallback for a non-construction owner.
    /// </summary>
    /// <returns>
    /// <c>false</c> if no container is reachable, possible for an owner without a
    /// construction; such subtree roots are promoted to the project root instead.
    /// </returns>
    public bool TryGetContainer(
        Optional<ProductInstanceId> hostConstructionId,
        IfcExportSpatialContainer? ownerContainer,
        [NotNullWhen(true)] out IfcExportSpatialContainer? container)
    {
        // A host construction found in the lookup wins, even when its container differs from the
        // owner's container.
        if (hostConstructionId.HasValue
            && _containersByConstruction.TryGetValue(hostConstructionId.Value, out container))
        {
            return true;
        }

        // Fallback order is owner container, then site container; the method returns false only
        // when both are null.
        container = ownerContainer ?? _siteContainer;
        return container is not null;
    }

    /// <summary>
    /// Prefers <c>IfcRelAggregates</c> when the element is co-located with its owner;
    /// otherwise falls back to container membership.
    /// </summary>
    public void AttachToContainer(
        InstanceId objectId,
        IfcExportSpatialContainer container,
        InstanceId ownerObjectId,
        IfcExportSpatialContainer? ownerContainer)
    {
        Guard.ThrowIf.Argument.IsNull(container);

        // Aggregation is tried only when element and owner share a container; if
        // TryAddPartOfRelation returns false, control falls through to containment.
        if (container == ownerContainer && _ifcProjectDtoBuilder.TryAddPartOfRelation(objectId, ownerObjectId))
        {
            return;
        }

        // Elements resolved to the site container get no containment relation at all.
        if (container.Kind != IfcSpatialKind.Site)
        {
            _ifcProjectDtoBuilder.TryAddContainedInRelation(objectId, container.ObjectId);
        }
    }

    private void WriteContainers()
    {
        foreach (var container in _containers)
        {
            // Siblings are containers with the same parent and kind, including the container
            // itself; they give the context for the display name.
            WriteContainer(container, SelectSiblingPaths(container).ToReadOnly());
        }
    }

    private static Dictionary<ProductInstanceId, IfcExportSpatialContainer> AssignContainers(
        IReadOnlyProduct product,
        ConstantList<ConstructionInTree> constructionsRootFirst,
        out List<IfcExportSpatialContainer> containers,
        out bool hasMergedNestings)
    {
        // The root gets a container whatever its kind maps to, and has no parent.
        var root = constructionsRootFirst[0];
        var rootContainer = new IfcExportSpatialContainer(
            root, IfcConstructionKinds.ToIfc(IfcConstructionKinds.Of(product, root)), parent: null);
        containers = [rootContainer];
        hasMergedNestings = false;

        var containersByConstruction = new Dictionary<ProductInstanceId, IfcExportSpatialContainer>(constructionsRootFirst.Count)
        {
            { root.ConstructionId, rootContainer },
        };

        // Starts at 1 because the root was handled above.
        for (var i = 1; i < constructionsRootFirst.Count; i++)
        {
            var construction = constructionsRootFirst[i];
            // The construction id's bottom instance id is used as the parent's key. The indexer
            // throws if that entry is missing, which the root-first order prevents.
            var parentContainer = containersByConstruction[construction.ConstructionId.GetBottomInstanceId()];
            // For example, a construction under a Building container gets its own container only
            // if IsNestedDeeper says its mapped kind is deeper than Building. A construction
            // mapping to Building again yields null and is merged.
            var containerKind = ToNestedContainerKind(IfcConstructionKinds.Of(product, construction), parentContainer.Kind);

            IfcExportSpatialContainer containerForChildren;
            if (containerKind is { } kind)
            {
                containerForChildren = new IfcExportSpatialContainer(construction, kind, parentContainer);
                containers.Add(containerForChildren);
            }
            else
            {
                // Merged levels are not reported; only merges of other construction kinds set the
                // flag.
                if (IfcConstructionKinds.Of(product, construction) != ConstructionKind.Level)
                    hasMergedNestings = true;
                containerForChildren = parentContainer;
            }

            // Add throws if the same construction id appears twice in the tree list.
            containersByConstruction.Add(construction.ConstructionId, containerForChildren);
        }

        return containersByConstruction;
    }

    /// <summary>Returns the IFC kind for a nested container, or <c>null</c> to merge into the parent.</summary>
    private static IfcSpatialKind? ToNestedContainerKind(
        ConstructionKind constructionKind,
        IfcSpatialKind parentContainerKind)
    {
        var containerKind = IfcConstructionKinds.ToIfc(constructionKind);
        // Returning null rather than a kind is how AssignContainers learns to reuse the parent
        // container.
        return IfcConstructionKinds.IsNestedDeeper(containerKind, parentContainerKind)
            ? containerKind
            : null;
    }

    private List<ConstructionPath> SelectSiblingPaths(IfcExportSpatialContainer container)
    {
        // Linear scan per container, so writing all containers is quadratic in their count.
        return _containers
            .Where(sibling => sibling.Parent == container.Parent && sibling.Kind == container.Kind)
            .Select(sibling => sibling.Construction.Path)
            .ToList();
    }

    /// <remarks>
    /// Incoming caches of nested constructions aren't written - such constructions
    /// become nested containers themselves (see <see cref="AssignContainers"/>).
    /// </remarks>
    private void WriteContainer(IfcExportSpatialContainer container, ReadOnlyList<ConstructionPath> siblingPaths)
    {
        // The display name is derived from the construction path relative to its sibling paths.
        var name = container.Construction.Path.GetDisplayName(siblingPaths.AsReadOnly());
        // The IFC GlobalId is taken from the construction id and encoded as an IFC base64 GUID
        // string.
        var globalId = CreateGlobalId(container.Construction.ConstructionId);

        switch (container.Kind)
        {
            case IfcSpatialKind.Site:
                // The site is set on the builder with only name and id; unlike building and storey
                // it gets no object id or placement transformation.
                _ifcProjectDtoBuilder.SetSite(new SiteDataTransferObject(name, globalId));
                break;
            case IfcSpatialKind.Building:
                _ifcProjectDtoBuilder.CreateBuildingObjectBuilder(container.ObjectId, globalId, name).Transformation = ToTransformation(container);
                break;
            case IfcSpatialKind.Storey:
                _ifcProjectDtoBuilder.CreateStoreyObjectBuilder(container.ObjectId, globalId, name).Transformation = ToTransformation(container);
                // Only a storey directly under a building is linked to it. The building was
                // already written because parents precede children in the list, so a failed link
                // fails the invariant guard.
                if (container.Parent?.Kind is IfcSpatialKind.Building)
                {
                    Guard.ThrowIf.Invariant.Failed(
                        _ifcProjectDtoBuilder.TryAddStoreyToBuilding(container.ObjectId, container.Parent.ObjectId),
                        "The building of the storey is written before the storey");
                }
                break;
            default:
                // Any other container kind is rejected with an exception.
                throw new ArgumentOutOfRangeException(nameof(container), container.Kind, null);
        }
    }

    private static GraphicPrimitives.DTO.TransformationDataTransferObject ToTransformation(IfcExportSpatialContainer container)
    {
        // The container's transformation is the construction's placement, converted to the DTO
        // form.
        return GraphicPrimitives.DTO.TransformationDataTransferObject.FromTransformation(container.Construction.Placement);
    }

    private static StringIfcGuid CreateGlobalId(ProductInstanceId constructionId)
    {
        return new StringIfcGuid(IfcGuid.CreateFromInstanceId(constructionId).ToBase64String());
    }
}
