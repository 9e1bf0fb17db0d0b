/*
 * Immutable outcome for one object group. It records the construction the group binds to, or a
 * reason for having none. It also carries a suggested construction, the number of aligned
 * candidates, and whether the user chose it or the source binding is kept. Instances are made only
 * through the named factory methods.
 */
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;
namespace Eldeza.Constructions.ClientCommands.ObjectGroups;
internal sealed class ObjectGroupResolution
{
	private readonly ConstructionCandidate? _construction;
	private readonly NoConstructionReason? _noConstructionReason;
	private readonly ConstructionCandidate? _suggestedConstruction;
	/// <summary>
	/// Number of candidates aligned when no construction was resolved. A value above 1 marks the
	/// result as ambiguous.
	/// </summary>
	private readonly int _alignedCandidatesCount;
	internal bool IsChosenByUser { get; }
	internal bool KeepsSourceBinding { get; }
	/// <summary>
	/// True for declined and not-found results; false when a construction is set or the source
	/// binding is kept.
	/// </summary>
	internal bool LosesBinding => _construction == null && !KeepsSourceBinding;
	internal bool TryGetConstruction([MaybeNullWhen(false)] out ConstructionCandidate construction)
	{
		construction = _construction;
		return construction != null;
	}
	internal bool TryGetNoConstructionReason(out NoConstructionReason reason)
	{
		// Returns the default reason value when none is stored.
		reason = _noConstructionReason.GetValueOrDefault();
		return _noConstructionReason.HasValue;
	}
	internal bool TryGetSuggestedConstruction([MaybeNullWhen(false)] out ConstructionCandidate suggestedConstruction)
	{
		suggestedConstruction = _suggestedConstruction;
		return suggestedConstruction != null;
	}
	internal bool TryGetAmbiguousCandidatesCount(out int count)
	{
		count = _alignedCandidatesCount;
		// Example: `AlignedConstructionHoldsSameProduct` stores 1, so it never counts as
		// ambiguous.
		return count > 1;
	}
	/// <summary>
	/// Compares the construction id (Empty when none), the reason and both flags. The suggested
	/// construction and the aligned count are ignored.
	/// </summary>
	internal bool IsSameResolutionAs(ObjectGroupResolution other)
	{
		Guard.ThrowIf.Argument.IsNull(other, "other");
		if (ConstructionId(_construction) == ConstructionId(other._construction) && _noConstructionReason == other._noConstructionReason && IsChosenByUser == other.IsChosenByUser)
		{
			return KeepsSourceBinding == other.KeepsSourceBinding;
		}
		return false;
	}
	internal static ObjectGroupResolution OnConstruction(ConstructionCandidate construction, bool isChosenByUser)
	{
		Guard.ThrowIf.Argument.IsNull(construction, "construction");
		return new ObjectGroupResolution(construction, isChosenByUser, null, null, 0, keepsSourceBinding: false);
	}
	internal static ObjectGroupResolution Declined(ConstructionCandidate? suggestedConstruction)
	{
		// A decline counts as a user choice and keeps the single aligned candidate, if any, as a
		// suggestion.
		return new ObjectGroupResolution(null, isChosenByUser: true, NoConstructionReason.Declined, suggestedConstruction, 0, keepsSourceBinding: false);
	}
	internal static ObjectGroupResolution AlignedConstructionHoldsSameProduct(ConstructionCandidate alignedConstruction)
	{
		Guard.ThrowIf.Argument.IsNull(alignedConstruction, "alignedConstruction");
		return new ObjectGroupResolution(null, isChosenByUser: false, NoConstructionReason.AlignedConstructionHoldsSameProduct, alignedConstruction, 1, keepsSourceBinding: false);
	}
	internal static ObjectGroupResolution CurrentConstructionHoldsSameProduct(ConstructionCandidate currentConstruction)
	{
		Guard.ThrowIf.Argument.IsNull(currentConstruction, "currentConstruction");
		return new ObjectGroupResolution(null, isChosenByUser: false, NoConstructionReason.CurrentConstructionHoldsSameProduct, currentConstruction, 0, keepsSourceBinding: false);
	}
	internal static ObjectGroupResolution NotFound(NoConstructionReason? reason, int alignedCandidatesCount)
	{
		return new ObjectGroupResolution(null, isChosenByUser: false, reason, null, alignedCandidatesCount, keepsSourceBinding: false);
	}
	internal static ObjectGroupResolution SourceBindingKept(int alignedCandidatesCount)
	{
		return new ObjectGroupResolution(null, isChosenByUser: false, null, null, alignedCandidatesCount, keepsSourceBinding: true);
	}
	private static ProductInstanceId ConstructionId(ConstructionCandidate? construction)
	{
		return construction?.ConstructionId ?? ProductInstanceId.Empty;
	}
	private ObjectGroupResolution(ConstructionCandidate? construction, bool isChosenByUser, NoConstructionReason? noConstructionReason, ConstructionCandidate? suggestedConstruction, int alignedCandidatesCount, bool keepsSourceBinding)
	{
		_construction = construction;
		_noConstructionReason = noConstructionReason;
		_suggestedConstruction = suggestedConstruction;
		_alignedCandidatesCount = alignedCandidatesCount;
		IsChosenByUser = isChosenByUser;
		KeepsSourceBinding = keepsSourceBinding;
	}
}
