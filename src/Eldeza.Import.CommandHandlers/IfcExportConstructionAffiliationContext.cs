/*
 * Tracks, for one branch of a nested walk over product instances, how construction ids written
 * inside nested construction trees map onto the host tree being exported. Each call to
 * GetNestedContext returns the context to use for that instance's children and reports the
 * instance's host construction id through its out parameter. Contexts are immutable, so sibling
 * instances can share their parent's context. An instance whose product owns a construction tree
 * pushes a link onto a chain of InstanceWithTreeMapping records. An instance bound to a
 * construction without owning a tree fixes a BoundOwner that deeper instances reuse.
 */
using Eldeza.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.Functional;

namespace Eldeza.Import.CommandHandlers;

internal sealed record IfcExportConstructionAffiliationContext
{
    /// <summary>
    /// Starting context for a component that has a construction tree, with no owner and no mappings
    /// yet.
    /// </summary>
    public static readonly IfcExportConstructionAffiliationContext ForComponentWithConstructionTree =
        new(owner: null, innermostMapping: null, hasConstructionTree: true);

    /// <summary>
    /// Starting context on which GetNestedContext never descends: every call returns this same
    /// context and a None host id.
    /// </summary>
    public static readonly IfcExportConstructionAffiliationContext ForComponentWithoutConstructionTree =
        new(owner: null, innermostMapping: null, hasConstructionTree: false);

    private readonly BoundOwner? owner;
    private readonly InstanceWithTreeMapping? innermostMapping;
    private readonly bool hasConstructionTree;

    private IfcExportConstructionAffiliationContext(BoundOwner? owner, InstanceWithTreeMapping? innermostMapping, bool hasConstructionTree)
    {
        this.owner = owner;
        this.innermostMapping = innermostMapping;
        this.hasConstructionTree = hasConstructionTree;
    }

    private BoundOwner? Owner => owner;

    private InstanceWithTreeMapping? InnermostMapping => innermostMapping;

    private bool HasConstructionTree => hasConstructionTree;

    public IfcExportConstructionAffiliationContext GetNestedContext(
        IReadOnlyProductInstance instance,
        out Optional<ProductInstanceId> hostConstructionId)
    {
        Guard.ThrowIf.Argument.IsNull(instance);

        if (!HasConstructionTree)
        {
            hostConstructionId = Optional<ProductInstanceId>.None;
            return this;
        }

        // The root found by TryGetRootConstruction is discarded; only whether the product owns a
        // construction tree decides which branch runs.
        return ConstructionNavigation.TryGetRootConstruction(instance.Product, out _)
            ? ForInstanceWithTree(instance, out hostConstructionId)
            : ForInstanceWithoutTree(instance, out hostConstructionId);
    }

    private IfcExportConstructionAffiliationContext ForInstanceWithTree(
        IReadOnlyProductInstance instance,
        out Optional<ProductInstanceId> hostConstructionId)
    {
        hostConstructionId = Optional<ProductInstanceId>.None;
        // Stays Empty when no construction is found through the mapping, and the new mapping then
        // records Empty as its replacement root.
        ProductInstanceId identificationId = ProductInstanceId.Empty;

        if (ConstructionMappings.TryGetConstructionFromMapping(instance, out ProductInstanceId writtenConstruction))
        {
            TranslatedConstruction translated = TranslateToHostTree(writtenConstruction);
            identificationId = translated.ConstructionId;
            hostConstructionId = ToHostConstructionId(translated);
        }

        // Links the new mapping to the current innermost one, so TranslateToHostTree can later
        // walk from this instance outward; Owner is carried over unchanged.
        InstanceWithTreeMapping mapping = new(instance.Id, identificationId, InnermostMapping);
        return new IfcExportConstructionAffiliationContext(Owner, mapping, HasConstructionTree);
    }

    private IfcExportConstructionAffiliationContext ForInstanceWithoutTree(
        IReadOnlyProductInstance instance,
        out Optional<ProductInstanceId> hostConstructionId)
    {
        // Once an outer instance has bound an owner, every deeper instance without its own tree
        // reports that owner's host id and keeps this context, so the binding lookup below runs at
        // most once per branch.
        if (Owner is not null)
        {
            hostConstructionId = Owner.HostConstructionId;
            return this;
        }

        if (!ConstructionTreeObjects.TryGetConstructionFromBinding(instance, out ProductInstanceId writtenConstruction))
        {
            hostConstructionId = Optional<ProductInstanceId>.None;
            return this;
        }

        TranslatedConstruction translated = TranslateToHostTree(writtenConstruction);
        hostConstructionId = ToHostConstructionId(translated);
        // The owner keeps the host id even when it is None, so deeper instances still stop at the
        // owner check above.
        BoundOwner nestedOwner = new(hostConstructionId);
        return new IfcExportConstructionAffiliationContext(nestedOwner, InnermostMapping, HasConstructionTree);
    }

    /// <summary>
    /// Walks the mappings from innermost to outermost and rewrites the id at each level whose tree
    /// root contains it. For example, with an inner mapped level A and an outer unmapped level B,
    /// an id inside A is translated by A; if the result lies inside B, the walk stops and returns
    /// it with IsTranslated false. Levels whose root does not contain the id are skipped, so an id
    /// that no level contains comes back unchanged with IsTranslated true.
    /// </summary>
    private TranslatedConstruction TranslateToHostTree(ProductInstanceId writtenConstructionId)
    {
        ProductInstanceId current = writtenConstructionId;

        for (InstanceWithTreeMapping? mapping = InnermostMapping; mapping is not null; mapping = mapping.OwnerMapping)
        {
            ProductInstanceId treeRootId = mapping.InstanceWithTreeId;
            if (!current.AsUntyped().IsInnerOf(treeRootId.AsUntyped()))
                continue;

            if (!mapping.IsMapped)
                return new TranslatedConstruction(current, IsTranslated: false);

            current = mapping.Translate(current);
        }

        return new TranslatedConstruction(current, IsTranslated: true);
    }

    /// <summary>
    /// An id that was stopped at an unmapped level becomes None, so only fully translated ids are
    /// reported as host ids.
    /// </summary>
    private static Optional<ProductInstanceId> ToHostConstructionId(TranslatedConstruction construction)
    {
        return construction.IsTranslated
            ? new Optional<ProductInstanceId>(construction.ConstructionId)
            : Optional<ProductInstanceId>.None;
    }

    private sealed record BoundOwner(Optional<ProductInstanceId> HostConstructionId);

    private sealed record InstanceWithTreeMapping(
        ProductInstanceId InstanceWithTreeId,
        ProductInstanceId RootReplacementId,
        InstanceWithTreeMapping? OwnerMapping)
    {
        /// <summary>
        /// When the replacement root id is not valid, TranslateToHostTree stops at this level
        /// instead of translating.
        /// </summary>
        public bool IsMapped => RootReplacementId.IsValid;

        public ProductInstanceId Translate(ProductInstanceId constructionId)
        {
            return
                ConstructionIdTranslator.TranslateUnderReplacedRoot(
                    InstanceWithTreeId,
                    RootReplacementId,
                    constructionId);
        }
    }

    private readonly record struct TranslatedConstruction(ProductInstanceId ConstructionId, bool IsTranslated);
}
