/*
 * Holds the user's decision for one group of objects and its computed resolution. `Realign` fills
 * the aligned candidates for a shift. `UpdateResolution` then derives the resolution from, in this
 * order: an explicit candidate pick, a decline, or the subclass's automatic rule. `Choose` and
 * `Decline` do not set state directly. They go through the owner, which calls `SetSelection` and
 * then re-resolves all groups, so `UpdateResolution` must run at least once before `Resolution` is
 * read.
 */
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace Eldeza.Constructions.ClientCommands.ObjectGroups;
internal abstract class ObjectGroupChoice
{
	/// <summary>
	/// Candidates that line up with the group under the last shift passed to `Realign`.
	/// </summary>
	private readonly List<ConstructionCandidate> _alignedCandidates = [];
	private ConstructionCandidate? _chosenCandidate;
	private ObjectGroupResolution? _resolution;
	/// <summary>
	/// Earlier resolution kept only when it differs from the current one; used to show what
	/// changed.
	/// </summary>
	private ObjectGroupResolution? _previousResolution;
	public IReadOnlyList<ConstructionCandidate> Candidates { get; }
	/// <summary>
	/// Throws until `UpdateResolution` has run once.
	/// </summary>
	public ObjectGroupResolution Resolution => _resolution ?? throw new InvalidOperationException("The resolution is computed when the choice is created");
	public bool IsDeclined => Selection == ObjectGroupSelectionKind.Declined;
	internal ObjectGroupSelectionKind Selection { get; private set; }
	internal int AlignedCandidatesCount => _alignedCandidates.Count;
	internal ProductInstanceId CurrentConstructionId { get; }
	public abstract IReadOnlyList<CloneSourceObject> Instances { get; }
	private IObjectGroupChoicesOwner Owner { get; }
	/// <summary>
	/// A single aligned candidate; zero or several aligned candidates give null.
	/// </summary>
	private ConstructionCandidate? AlignedCandidate => _alignedCandidates.Count != 1 ? null : _alignedCandidates[0];
	private protected ObjectGroupChoice(IObjectGroupChoicesOwner owner, IReadOnlyList<ConstructionCandidate> candidates, ProductInstanceId currentConstructionId)
	{
		Guard.ThrowIf.Argument.IsNull(owner, "owner");
		Guard.ThrowIf.Argument.IsNull(candidates, "candidates");
		Owner = owner;
		Candidates = candidates;
		CurrentConstructionId = currentConstructionId;
	}
	public bool TryGetChosenCandidate([MaybeNullWhen(false)] out ConstructionCandidate candidate)
	{
		// The stored candidate is reported only while the selection kind is Candidate.
		candidate = ((Selection == ObjectGroupSelectionKind.Candidate) ? _chosenCandidate : null);
		return candidate != null;
	}
	public bool TryGetAlignedCandidate([MaybeNullWhen(false)] out ConstructionCandidate candidate)
	{
		candidate = AlignedCandidate;
		return candidate != null;
	}
	public bool IsAligned(ConstructionCandidate candidate)
	{
		Guard.ThrowIf.Argument.IsNull(candidate, "candidate");
		return _alignedCandidates.Contains(candidate);
	}
	public bool TryGetPreviousResolution([MaybeNullWhen(false)] out ObjectGroupResolution previousResolution)
	{
		previousResolution = _previousResolution;
		return previousResolution != null;
	}
	public void Choose(ConstructionCandidate candidate)
	{
		Guard.ThrowIf.Argument.IsNull(candidate, "candidate");
		// A candidate that the automatic rule would pick anyway is recorded as an Automatic
		// selection without a candidate.
		if (IsCandidateResolvedAutomatically(candidate))
		{
			Owner.Apply(this, ObjectGroupSelectionKind.Automatic, null);
		}
		else
		{
			Owner.Apply(this, ObjectGroupSelectionKind.Candidate, candidate);
		}
	}
	public void Decline()
	{
		Owner.Apply(this, ObjectGroupSelectionKind.Declined, null);
	}
	internal static bool CanBeChosenAutomatically(ConstructionCandidate candidate)
	{
		Guard.ThrowIf.Argument.IsNull(candidate, "candidate");
		return !candidate.HasMappedInstanceOfSameProduct;
	}
	internal void SetSelection(ObjectGroupSelectionKind selection, ConstructionCandidate? candidate)
	{
		// Enforces that a candidate is given exactly when the selection kind is Candidate.
		Guard.ThrowIf.Invariant.Failed(selection == ObjectGroupSelectionKind.Candidate == (candidate != null), "A candidate accompanies the candidate selection only");
		Selection = selection;
		_chosenCandidate = candidate;
	}
	internal void Realign(TransformationMatrix shift)
	{
		Guard.ThrowIf.Argument.IsNull(shift, "shift");
		// Rebuilt from scratch, so candidates aligned under an earlier shift do not linger.
		_alignedCandidates.Clear();
		foreach (ConstructionCandidate candidate in Candidates)
		{
			if (IsAlignedAt(shift, candidate))
			{
				_alignedCandidates.Add(candidate);
			}
		}
	}
	internal void UpdateResolution(CopyShiftOrigin shiftOrigin, bool keepPreviousResolution)
	{
		ObjectGroupResolution? resolutionBefore = _resolution;
		ObjectGroupResolution resolutionNow = ComputeResolution(shiftOrigin);
		bool hasInstances = Instances.Count > 0;
		// The previous result survives only if the caller asks for it, the group has instances,
		// there was an earlier resolution and it differs. On the first call resolutionBefore is
		// null, so nothing is kept.
		_previousResolution = (keepPreviousResolution && hasInstances && resolutionBefore != null && !resolutionBefore.IsSameResolutionAs(resolutionNow)) ? resolutionBefore : null;
		_resolution = resolutionNow;
	}
	private protected abstract bool IsAlignedAt(TransformationMatrix shift, ConstructionCandidate candidate);
	/// <summary>
	/// Succeeds only when exactly one candidate aligns at the shift; a second match returns false
	/// at once with a null result.
	/// </summary>
	private protected bool TryFindAlignedCandidateAt(TransformationMatrix shift, [MaybeNullWhen(false)] out ConstructionCandidate alignedCandidate)
	{
		Guard.ThrowIf.Argument.IsNull(shift, "shift");
		alignedCandidate = null;
		foreach (ConstructionCandidate candidate in Candidates)
		{
			if (IsAlignedAt(shift, candidate))
			{
				if (alignedCandidate != null)
				{
					alignedCandidate = null;
					return false;
				}
				alignedCandidate = candidate;
			}
		}
		return alignedCandidate != null;
	}
	/// <summary>
	/// False when no current construction is set. True when the candidate is the current
	/// construction or lies inside it.
	/// </summary>
	private protected bool IsInsideCurrentConstruction(ConstructionCandidate candidate)
	{
		Guard.ThrowIf.Argument.IsNull(candidate, "candidate");
		ProductInstanceId currentConstructionId = CurrentConstructionId;
		if (currentConstructionId.IsValid)
		{
			if (!(candidate.ConstructionId == CurrentConstructionId))
			{
				ProductInstanceId candidateConstructionId = candidate.ConstructionId;
				return candidateConstructionId.AsUntyped().IsInnerOf(currentConstructionId.AsUntyped());
			}
			return true;
		}
		return false;
	}
	private protected abstract ObjectGroupResolution ResolveAutomatically(ConstructionCandidate? alignedCandidate, CopyShiftOrigin shiftOrigin);
	private protected static ObjectGroupResolution ResolveAligned(ConstructionCandidate alignedCandidate)
	{
		Guard.ThrowIf.Argument.IsNull(alignedCandidate, "alignedCandidate");
		// An aligned candidate that already has a mapped instance of the same product is reported
		// as a suggestion, not used.
		if (!CanBeChosenAutomatically(alignedCandidate))
		{
			return ObjectGroupResolution.AlignedConstructionHoldsSameProduct(alignedCandidate);
		}
		return ObjectGroupResolution.OnConstruction(alignedCandidate, isChosenByUser: false);
	}
	private protected virtual bool IsCandidateResolvedAutomatically(ConstructionCandidate candidate)
	{
		return false;
	}
	/// <summary>
	/// An explicit pick wins; a decline still suggests the single aligned candidate; otherwise the
	/// subclass decides.
	/// </summary>
	private ObjectGroupResolution ComputeResolution(CopyShiftOrigin shiftOrigin)
	{
		if (TryGetChosenCandidate(out var chosenCandidate))
		{
			return ObjectGroupResolution.OnConstruction(chosenCandidate, isChosenByUser: true);
		}
		if (IsDeclined)
		{
			return ObjectGroupResolution.Declined(AlignedCandidate);
		}
		return ResolveAutomatically(AlignedCandidate, shiftOrigin);
	}
}
