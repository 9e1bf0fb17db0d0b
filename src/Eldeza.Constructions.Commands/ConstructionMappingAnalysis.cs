using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Mapping analysis of a single instance. It is either a full analysis or, through WithoutTree, a
/// placeholder that only records why no tree exists.
/// </summary>
public sealed class ConstructionMappingAnalysis
{
    public ConstructionMappingAnalysis(string instanceName,
                                       string productName,
                                       ProductId product,
                                       string rootConstructionProductName,
                                       Optional<CurrentConstruction> mappedConstruction,
                                       Optional<TransformationMatrix> mappedConstructionPlacement,
                                       bool hasMisalignedPlacement,
                                       TransformationMatrix rootConstructionPlacementInHost,
                                       ConstantList<ConstructionCandidate> mappingCandidates,
                                       ConstantList<ConstructionBindingGroup> bindingGroups,
                                       ConstantList<CloneSourceObject> instancesBoundToRemovedConstructions,
                                       ConstantList<ConstructionCandidate> bindingCandidates)
    {
        // Names may be empty but never null. The tree-less path fills them with string.Empty.
        Guard.ThrowIf.Argument.IsNull(instanceName, nameof(instanceName));
        Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
        Guard.ThrowIf.Argument.IsStructNotInitialized(!product.IsEmpty(), nameof(product));
        Guard.ThrowIf.Argument.IsNull(rootConstructionProductName, nameof(rootConstructionProductName));
        Guard.ThrowIf.Argument.IsNull(rootConstructionPlacementInHost, nameof(rootConstructionPlacementInHost));
        Guard.ThrowIf.Argument.IsStructNotInitialized(mappingCandidates.IsValid, nameof(mappingCandidates));
        Guard.ThrowIf.Argument.IsStructNotInitialized(bindingGroups.IsValid, nameof(bindingGroups));
        Guard.ThrowIf.Argument.IsStructNotInitialized(instancesBoundToRemovedConstructions.IsValid, nameof(instancesBoundToRemovedConstructions));
        Guard.ThrowIf.Argument.IsStructNotInitialized(bindingCandidates.IsValid, nameof(bindingCandidates));
        // A placement is allowed only when the mapped construction is Existing. A Removed or
        // RemovedWithoutName construction, or no construction at all, must come without a
        // placement.
        Guard.ThrowIf.Invariant.Failed(!mappedConstructionPlacement.HasValue || (mappedConstruction.HasValue && mappedConstruction.Value.TryGetExistingName(out _)),
                                       "Only an existing mapped construction has a placement");
        // Misalignment is measured against the mapped construction's placement, so it needs that
        // placement. Together with the previous check, it implies an existing mapped construction.
        Guard.ThrowIf.Invariant.Failed(!hasMisalignedPlacement || mappedConstructionPlacement.HasValue,
                                       "The placement of an instance can be misaligned only with a mapped construction in the tree");
        InstanceName = instanceName;
        ProductName = productName;
        Product = product;
        RootConstructionProductName = rootConstructionProductName;
        _mappedConstruction = mappedConstruction;
        _mappedConstructionPlacement = mappedConstructionPlacement;
        HasMisalignedPlacement = hasMisalignedPlacement;
        RootConstructionPlacementInHost = rootConstructionPlacementInHost;
        MappingCandidates = mappingCandidates;
        BindingGroups = bindingGroups;
        InstancesBoundToRemovedConstructions = instancesBoundToRemovedConstructions;
        BindingCandidates = bindingCandidates;
    }

    /// <summary>
    /// The mapping analysis of a construction that does not have a tree yet.
    /// </summary>
    private ConstructionMappingAnalysis(ConstructionTreeAbsence treeAbsence)
    {
        // The tree-less analysis fills public members with empty or identity values, so readers
        // get no nulls. Their contents carry no meaning here.
        InstanceName = string.Empty;
        ProductName = string.Empty;
        Product = ProductId.Empty;
        RootConstructionProductName = string.Empty;
        // Identity stands in because the public placement must not be null, as the main
        // constructor also requires.
        RootConstructionPlacementInHost = TransformationMatrix.Identity;
        MappingCandidates = ConstantList<ConstructionCandidate>.Empty;
        BindingGroups = ConstantList<ConstructionBindingGroup>.Empty;
        InstancesBoundToRemovedConstructions = ConstantList<CloneSourceObject>.Empty;
        BindingCandidates = ConstantList<ConstructionCandidate>.Empty;
        // The placement and mapped construction stay None and the misalignment flag stays false,
        // so both invariants checked above still hold.
        _treeAbsence = treeAbsence;
    }

    /// <summary>
    /// The name of the instance being mapped.
    /// </summary>
    public string InstanceName { get; }

    /// <summary>
    /// The product name of the instance being mapped.
    /// </summary>
    public string ProductName { get; }

    /// <summary>
    /// The product of the instance being mapped.
    /// </summary>
    public ProductId Product { get; }

    /// <summary>
    /// The product name of the root construction.
    /// </summary>
    public string RootConstructionProductName { get; }

    /// <summary>
    /// The construction the instance is mapped to, existing or removed.
    /// </summary>
    private readonly Optional<CurrentConstruction> _mappedConstruction;

    /// <summary>
    /// True when the placement of the instance is misaligned; possible only with a placement of the mapped construction.
    /// </summary>
    public bool HasMisalignedPlacement { get; }

    /// <summary>
    /// The placement of the root construction in the host.
    /// </summary>
    public TransformationMatrix RootConstructionPlacementInHost { get; }

    /// <summary>
    /// The candidates of the mapping.
    /// </summary>
    public ConstantList<ConstructionCandidate> MappingCandidates { get; }

    /// <summary>
    /// The groups of binding sources.
    /// </summary>
    public ConstantList<ConstructionBindingGroup> BindingGroups { get; }

    /// <summary>
    /// Instances bound to constructions that were removed.
    /// </summary>
    public ConstantList<CloneSourceObject> InstancesBoundToRemovedConstructions { get; }

    /// <summary>
    /// The placement of the mapped construction, present only for an existing one.
    /// </summary>
    private readonly Optional<TransformationMatrix> _mappedConstructionPlacement;

    /// <summary>
    /// Why no construction tree exists, when the analysis has none.
    /// </summary>
    private readonly Optional<ConstructionTreeAbsence> _treeAbsence;

    /// <summary>
    /// The candidates of the binding.
    /// </summary>
    public ConstantList<ConstructionCandidate> BindingCandidates { get; }

    /// <summary>
    /// Creates the mapping analysis of a construction that does not have a tree yet.
    /// </summary>
    public static ConstructionMappingAnalysis WithoutTree(ConstructionTreeAbsence treeAbsence)
    {
        // The only path that sets _treeAbsence. The public constructor always leaves it None.
        return new(treeAbsence);
    }

    /// <summary>
    /// True, with the construction, when the instance is mapped to a construction, existing or removed.
    /// </summary>
    public bool TryGetMappedConstruction([MaybeNullWhen(false)] out CurrentConstruction mappedConstruction)
    {
        mappedConstruction = _mappedConstruction.ValueOrDefault(null!);
        return _mappedConstruction.HasValue;
    }

    /// <summary>
    /// True, with the placement, when the instance is mapped to an existing construction.
    /// </summary>
    public bool TryGetMappedConstructionPlacement(out TransformationMatrix mappedConstructionPlacement)
    {
        mappedConstructionPlacement = _mappedConstructionPlacement.ValueOrDefault(TransformationMatrix.Identity);
        return _mappedConstructionPlacement.HasValue;
    }

    /// <summary>
    /// True, with the reason, for the analysis of a construction without a tree.
    /// </summary>
    public bool TryGetTreeAbsence(out ConstructionTreeAbsence treeAbsence)
    {
        treeAbsence = _treeAbsence.ValueOrDefault(default);
        return _treeAbsence.HasValue;
    }
}
