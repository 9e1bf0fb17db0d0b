using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Result of analysing the selected copy sources against the destination's construction tree. Every
/// list is required to be initialized, and is empty rather than invalid when there is nothing to
/// report.
/// </summary>
public sealed class ConstructionCloneSourcesAnalysis
{
    public ConstructionCloneSourcesAnalysis(ConstantList<ConstructionCloneMappingGroup> mappingGroups,
                                            ConstantList<ConstructionBindingGroup> bindingGroups,
                                            ConstantList<ConstructionCandidate> bindingCandidates,
                                            ConstantList<ConstructionCloneExcludedInstanceWithTree> excludedInstancesWithTree,
                                            int instancesMappedWithinCopyCount,
                                            ConstantList<CloneSourceObject> instancesBoundToRemovedConstructions,
                                            ConstantList<ProductInstanceId> unboundSources,
                                            Optional<ConstructionCloneRejectedRoots> rejectedRoots,
                                            Optional<ConstructionTreeAbsence> destinationTreeAbsence,
                                            ProductInstanceId currentConstructionId)
    {
        // An uninitialized ConstantList struct is rejected here, so consumers never need to tell a
        // default list apart from an empty one.
        Guard.ThrowIf.Argument.IsStructNotInitialized(mappingGroups.IsValid, nameof(mappingGroups));
        Guard.ThrowIf.Argument.IsStructNotInitialized(bindingGroups.IsValid, nameof(bindingGroups));
        Guard.ThrowIf.Argument.IsStructNotInitialized(bindingCandidates.IsValid, nameof(bindingCandidates));
        Guard.ThrowIf.Argument.IsStructNotInitialized(excludedInstancesWithTree.IsValid, nameof(excludedInstancesWithTree));
        // Zero is allowed and is what both factory methods pass; only negative counts are refused.
        Guard.ThrowIf.Argument.Negative(instancesMappedWithinCopyCount, nameof(instancesMappedWithinCopyCount));
        Guard.ThrowIf.Argument.IsStructNotInitialized(instancesBoundToRemovedConstructions.IsValid, nameof(instancesBoundToRemovedConstructions));
        Guard.ThrowIf.Argument.IsStructNotInitialized(unboundSources.IsValid, nameof(unboundSources));
        MappingGroups = mappingGroups;
        BindingGroups = bindingGroups;
        BindingCandidates = bindingCandidates;
        ExcludedInstancesWithTree = excludedInstancesWithTree;
        InstancesMappedWithinCopyCount = instancesMappedWithinCopyCount;
        InstancesBoundToRemovedConstructions = instancesBoundToRemovedConstructions;
        UnboundSources = unboundSources;
        // Rejected roots and tree absence stay private and unchecked, because None is a legal
        // value for either of them.
        _rejectedRoots = rejectedRoots;
        _destinationTreeAbsence = destinationTreeAbsence;
        // Not checked, since the parameterless and WithoutGroups paths pass
        // ProductInstanceId.Empty here.
        CurrentConstructionId = currentConstructionId;
    }

    /// <summary>
    /// Copying from a construction into a non-construction does no mapping.
    /// </summary>
    private ConstructionCloneSourcesAnalysis() : this(mappingGroups: ConstantList<ConstructionCloneMappingGroup>.Empty,
                                                     bindingGroups: ConstantList<ConstructionBindingGroup>.Empty,
                                                     bindingCandidates: ConstantList<ConstructionCandidate>.Empty,
                                                     excludedInstancesWithTree: ConstantList<ConstructionCloneExcludedInstanceWithTree>.Empty,
                                                     instancesMappedWithinCopyCount: 0,
                                                     instancesBoundToRemovedConstructions: ConstantList<CloneSourceObject>.Empty,
                                                     unboundSources: ConstantList<ProductInstanceId>.Empty,
                                                     rejectedRoots: Optional<ConstructionCloneRejectedRoots>.None,
                                                     destinationTreeAbsence: Optional<ConstructionTreeAbsence>.None,
                                                     currentConstructionId: ProductInstanceId.Empty)
    {
        // Set only by this constructor, so the flag is true only for instances built by
        // ForCopyFromConstructionIntoNonConstruction.
        IsCopiedFromConstructionIntoNonConstruction = true;
    }

    /// <summary>
    /// The mapping groups of the selected sources.
    /// </summary>
    public ConstantList<ConstructionCloneMappingGroup> MappingGroups { get; }

    /// <summary>
    /// Binding sources grouped by the candidate sources they can bind to.
    /// </summary>
    public ConstantList<ConstructionBindingGroup> BindingGroups { get; }

    /// <summary>
    /// The candidates of the binding.
    /// </summary>
    public ConstantList<ConstructionCandidate> BindingCandidates { get; }

    /// <summary>
    /// Instances excluded from the copy, together with their tree.
    /// </summary>
    public ConstantList<ConstructionCloneExcludedInstanceWithTree> ExcludedInstancesWithTree { get; }

    /// <summary>
    /// The number of instances in the copy mapped to their original.
    /// </summary>
    public int InstancesMappedWithinCopyCount { get; }

    /// <summary>
    /// Sources bound to constructions that no longer exist. Empty when copying from a construction into a non-construction.
    /// </summary>
    public ConstantList<CloneSourceObject> InstancesBoundToRemovedConstructions { get; }

    /// <summary>
    /// Sources that copying will leave unbound.
    /// </summary>
    public ConstantList<ProductInstanceId> UnboundSources { get; }

    /// <summary>
    /// Selected roots that were rejected for the copy.
    /// </summary>
    private readonly Optional<ConstructionCloneRejectedRoots> _rejectedRoots;

    /// <summary>
    /// The current construction. Empty when copying from a construction into a non-construction.
    /// </summary>
    public ProductInstanceId CurrentConstructionId { get; }

    /// <summary>
    /// Why the destination has no construction tree, when it has none.
    /// </summary>
    private readonly Optional<ConstructionTreeAbsence> _destinationTreeAbsence;

    /// <summary>
    /// When true, every list is empty and CurrentConstructionId is Empty, so callers should test
    /// this before reading the mapping data.
    /// </summary>
    public bool IsCopiedFromConstructionIntoNonConstruction { get; }

    /// <summary>
    /// Gets whether the analysis leaves nothing to decide: no group, no excluded or unbound source, no rejected
    /// root and a destination tree.
    /// </summary>
    public bool IsEmpty => MappingGroups.Count == 0 && BindingGroups.Count == 0 && ExcludedInstancesWithTree.Count == 0
                           && InstancesBoundToRemovedConstructions.Count == 0 && UnboundSources.Count == 0
                           && !_rejectedRoots.HasValue && !_destinationTreeAbsence.HasValue;

    /// <summary>
    /// Gets the copied roots the destination cannot take, when there are any.
    /// </summary>
    public bool TryGetRejectedRoots([MaybeNullWhen(false)] out ConstructionCloneRejectedRoots rejectedRoots)
    {
        rejectedRoots = _rejectedRoots.HasValue ? _rejectedRoots.Value : null;
        return rejectedRoots is not null;
    }

    /// <summary>
    /// Gets why the destination has no construction tree, when it has none.
    /// </summary>
    public bool TryGetDestinationTreeAbsence(out ConstructionTreeAbsence destinationTreeAbsence)
    {
        destinationTreeAbsence = _destinationTreeAbsence.ValueOrDefault(default);
        return _destinationTreeAbsence.HasValue;
    }

    /// <summary>
    /// Creates the analysis of constructions that cannot be mapped to the copy's destination.
    /// </summary>
    /// <returns>The analysis that carries only the rejected roots or the destination's tree absence.</returns>
    public static ConstructionCloneSourcesAnalysis WithoutGroups(Optional<ConstructionCloneRejectedRoots> rejectedRoots,
                                                                 Optional<ConstructionTreeAbsence> destinationTreeAbsence)
    {
        // The flag stays false here, unlike the parameterless path, although the lists and current
        // construction are just as empty.
        return new ConstructionCloneSourcesAnalysis(ConstantList<ConstructionCloneMappingGroup>.Empty,
                                                    ConstantList<ConstructionBindingGroup>.Empty,
                                                    ConstantList<ConstructionCandidate>.Empty,
                                                    ConstantList<ConstructionCloneExcludedInstanceWithTree>.Empty,
                                                    instancesMappedWithinCopyCount: 0,
                                                    instancesBoundToRemovedConstructions: ConstantList<CloneSourceObject>.Empty,
                                                    unboundSources: ConstantList<ProductInstanceId>.Empty,
                                                    rejectedRoots: rejectedRoots,
                                                    destinationTreeAbsence: destinationTreeAbsence,
                                                    currentConstructionId: ProductInstanceId.Empty);
    }

    /// <summary>
    /// Creates the analysis of a copy from a construction into a non-construction, which does no mapping.
    /// </summary>
    /// <returns>The analysis that carries only the copied-into-non-construction flag.</returns>
    public static ConstructionCloneSourcesAnalysis ForCopyFromConstructionIntoNonConstruction()
    {
        // Delegates to the private constructor, because that is the only place the
        // copied-into-non-construction flag gets set.
        return new ConstructionCloneSourcesAnalysis();
    }
}
