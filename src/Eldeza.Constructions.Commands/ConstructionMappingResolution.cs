/*
 * Represents the result of mapping to a construction as one of four kinds, each made by its own
 * factory: a resolved construction id, a shared no-candidates instance, a non-empty candidate list
 * left undecided, or the reason the destination has no tree. Every factory passes all three
 * payload fields to the private constructor and fills the ones its kind does not use with fixed
 * values. Each Try getter answers from Kind alone, so callers should read a payload only when its
 * getter returns true.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// The outcome of resolving a mapping to a construction.
/// </summary>
public sealed class ConstructionMappingResolution
{
    /// <summary>
    /// The mapping resolved to a concrete construction.
    /// </summary>
    public static ConstructionMappingResolution Resolved(ProductInstanceId constructionId)
    {
        // Rejects an uninitialized id, so a Resolved result always carries a valid construction.
        Guard.ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid, nameof(constructionId));
        return new (ConstructionMappingResolutionKind.Resolved,
                    constructionId,
                    candidates: ConstantList<ConstructionCandidate>.Empty,
                    destinationTreeAbsence: ConstructionTreeAbsence.NoRootConstruction);
    }

    /// <summary>
    /// No candidate to map to.
    /// </summary>
    public static ConstructionMappingResolution NoCandidates { get; } = new(ConstructionMappingResolutionKind.NoCandidates,
                                                                            ProductInstanceId.Empty,
                                                                            candidates: ConstantList<ConstructionCandidate>.Empty,
                                                                            destinationTreeAbsence: ConstructionTreeAbsence.NoRootConstruction);

    /// <summary>
    /// Candidates among which the mapping is not decided.
    /// </summary>
    public static ConstructionMappingResolution Unresolved(ConstantList<ConstructionCandidate> candidates)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(candidates.IsValid, nameof(candidates));
        // An empty list is refused, which keeps Unresolved apart from NoCandidates.
        Guard.ThrowIf.Argument.IsZero(candidates.Count, nameof(candidates));
        return new (ConstructionMappingResolutionKind.Unresolved,
                    ProductInstanceId.Empty,
                    candidates,
                    destinationTreeAbsence: ConstructionTreeAbsence.NoRootConstruction);
    }

    /// <summary>
    /// The mapping did not reach any construction because the destination has no tree.
    /// </summary>
    public static ConstructionMappingResolution WithoutDestinationTree(ConstructionTreeAbsence destinationTreeAbsence)
    {
        // The absence reason is taken as given, and no candidates or construction id accompany it.
        return new (ConstructionMappingResolutionKind.WithoutDestinationTree,
                    ProductInstanceId.Empty,
                    candidates: ConstantList<ConstructionCandidate>.Empty,
                    destinationTreeAbsence);
    }

    public ConstructionMappingResolutionKind Kind { get; }

    public bool TryGetResolvedConstruction(out ProductInstanceId constructionId)
    {
        // The out value is set even when the result is false; for other kinds it is
        // ProductInstanceId.Empty, so the return value, not the id, tells whether the mapping
        // resolved.
        constructionId = _constructionId;
        return Kind == ConstructionMappingResolutionKind.Resolved;
    }

    public bool TryGetUnresolvedCandidates(out ConstantList<ConstructionCandidate> candidates)
    {
        candidates = _candidates;
        // For kinds other than Unresolved the out list is the empty list, not an uninitialized
        // one.
        return Kind == ConstructionMappingResolutionKind.Unresolved;
    }

    public bool TryGetDestinationTreeAbsence(out ConstructionTreeAbsence destinationTreeAbsence)
    {
        destinationTreeAbsence = _destinationTreeAbsence;
        // Kinds other than WithoutDestinationTree also hand out NoRootConstruction here, so only a
        // true return means the reason applies.
        return Kind == ConstructionMappingResolutionKind.WithoutDestinationTree;
    }

    /// <summary>
    /// Private so that only the factories can pair a kind with its payload, which keeps the
    /// kind-to-field rule in one place.
    /// </summary>
    private ConstructionMappingResolution(ConstructionMappingResolutionKind kind,
                                          ProductInstanceId constructionId,
                                          ConstantList<ConstructionCandidate> candidates,
                                          ConstructionTreeAbsence destinationTreeAbsence)
    {
        Kind = kind;
        _constructionId = constructionId;
        _candidates = candidates;
        _destinationTreeAbsence = destinationTreeAbsence;
    }

    private readonly ProductInstanceId _constructionId;

    private readonly ConstantList<ConstructionCandidate> _candidates;

    private readonly ConstructionTreeAbsence _destinationTreeAbsence;
}
