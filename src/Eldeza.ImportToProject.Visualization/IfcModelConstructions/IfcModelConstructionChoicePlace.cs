/*
 * Pairs a construction candidate with an optional insertion target inside it, and derives from
 * them the title, whether the place is completely aligned, and the choice it produces. Alignment
 * info is built only on the first successful request and is then cached for this place.
 */
using Eldeza.Functional;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

internal sealed class IfcModelConstructionChoicePlace
{
    /// <summary>
    /// Stays null until TryGetAlignmentInfo first succeeds, and is not reset afterwards.
    /// </summary>
    private IfcModelConstructionAlignmentInfo? _alignmentInfo;

    public IfcModelConstructionChoicePlace(
        IfcModelConstructionCandidate candidate,
        Optional<IfcModelConstructionInsertionTarget> insertionTarget)
    {
        Guard.ThrowIf.Argument.IsNull(candidate);

        Candidate = candidate;
        InsertionTarget = insertionTarget;
    }

    public IfcModelConstructionCandidate Candidate { get; }

    public Optional<IfcModelConstructionInsertionTarget> InsertionTarget { get; }

    public bool IsCompletelyAligned =>
        Candidate.Alignment.HasValue && Candidate.Alignment.Value.IsCompletelyAligned;

    /// <summary>
    /// With a target, the title is the target construction's path text; without one, it is the
    /// candidate's name.
    /// </summary>
    public string Title => InsertionTarget.HasValue ? InsertionTarget.Value.Construction.Path.Text : Candidate.Name;

    public bool TryGetChoice([MaybeNullWhen(false)] out IfcModelConstructionChoice choice)
    {
        // A candidate with no alignment, or with an alignment that is not complete, gives no
        // choice.
        if (!IsCompletelyAligned)
        {
            choice = null;
            return false;
        }

        choice = IfcModelConstructionChoice.OnExisting(
            Candidate.ConstructionProduct,
            InsertionTarget.HasValue ? new Optional<ProductInstanceId>(InsertionTarget.Value.ConstructionId) : Optional<ProductInstanceId>.None);
        return true;
    }

    public bool TryGetAlignmentInfo([MaybeNullWhen(false)] out IfcModelConstructionAlignmentInfo alignmentInfo)
    {
        // Without an alignment, nothing is computed or cached.
        if (!Candidate.Alignment.HasValue)
        {
            alignmentInfo = null;
            return false;
        }

        // Built once; later calls return the same instance.
        alignmentInfo = _alignmentInfo ??= IfcModelConstructionAlignmentInfo.Collect(Candidate.Alignment.Value, InsertionTarget);
        return true;
    }
}
