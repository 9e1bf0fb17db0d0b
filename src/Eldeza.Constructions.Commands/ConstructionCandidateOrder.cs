using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// The order in which construction candidates are offered: by their paths.
/// </summary>
public static class ConstructionCandidateOrder
{
    /// <summary>
    /// A copy of the candidates sorted by path; candidates with equal paths keep their order.
    /// </summary>
    public static ConstructionCandidate[] CopySortedByPath(IReadOnlyList<ConstructionCandidate> candidates)
    {
        Guard.ThrowIf.Argument.IsNull(candidates, nameof(candidates));
        return candidates.OrderBy(candidate => candidate.Path, ConstructionPath.Comparer).ToArray();
    }
}
