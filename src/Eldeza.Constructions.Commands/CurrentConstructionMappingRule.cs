/*
 * Picks which candidate, if any, the current construction forces for a mapping, in one pass over
 * the candidates. A candidate that is the current construction wins at once; otherwise the
 * candidates inside it decide between one forced construction, a choice, or nothing forced.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Decides how the current construction sets the mapping outcome for the candidates of a construction or an instance.
/// </summary>
public static class CurrentConstructionMappingRule
{
    /// <summary>
    /// Judges the candidates against the current construction.
    /// </summary>
    public static CurrentConstructionVerdict<TCandidate> Judge<TCandidate>(IReadOnlyList<TCandidate> candidates,
                                                                           ProductInstanceId currentConstructionId)
    where TCandidate : IConstructionMappingCandidate
    {
        Guard.ThrowIf.Argument.IsNull(candidates, nameof(candidates));
        // An invalid current id forces nothing, and the list is not scanned.
        if (!currentConstructionId.IsValid)
        {
            return CurrentConstructionVerdict<TCandidate>.None;
        }

        // Only the last inner candidate's index is kept; it is read only after at least one inner
        // candidate was counted.
        int innerCandidateIndex = -1;
        int innerCandidateCount = 0;
        for (int index = 0; index < candidates.Count; index++)
        {
            TCandidate candidate = candidates[index];
            // A match returns at once, even if inner candidates came earlier in the list, so the
            // current construction itself takes precedence over them.
            if (candidate.ConstructionId == currentConstructionId)
            {
                if (candidate.HasMappedInstanceOfSameProduct)
                {
                    return CurrentConstructionVerdict<TCandidate>.CurrentConstructionHoldsSameProduct(candidate);
                }

                return CurrentConstructionVerdict<TCandidate>.Construction(candidate);
            }

            if (candidate.ConstructionId.AsUntyped().IsInnerOf(currentConstructionId.AsUntyped()))
            {
                innerCandidateIndex = index;
                innerCandidateCount++;
            }
        }

        if (innerCandidateCount == 0)
        {
            return CurrentConstructionVerdict<TCandidate>.None;
        }

        var innerCandidate = candidates[innerCandidateIndex];

        // Example: candidate A inside the current construction and B outside it give a count of
        // one, so A is returned unless it already holds an instance of the same product; in that
        // case, as with two or more inner candidates, the result is a choice.
        if (innerCandidateCount == 1 && innerCandidate.HasMappedInstanceOfSameProduct is false)
        {
            return CurrentConstructionVerdict<TCandidate>.Construction(innerCandidate);
        }

        return CurrentConstructionVerdict<TCandidate>.ChoiceAmongInnerCandidates;
    }
}
