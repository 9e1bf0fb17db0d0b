/*
 * Models the dialog that maps one product instance onto a construction, and builds the resulting
 * mapping. The user picks a candidate through `Choice`. From the candidate's placement the model
 * derives a shift relative to the current placement. Each binding group is realigned to that shift
 * and re-resolved. Groups call back through `IObjectGroupChoicesOwner.Apply`, which re-resolves
 * every group and raises `Changed`. `BuildMapping` turns the selected candidate and the group
 * resolutions into nested binding targets or removals. Those are filled only when the shift moves
 * the nested objects away from their current placement.
 */
using Eldeza.Constructions.ClientCommands.ObjectGroups;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace Eldeza.Constructions.ClientCommands.MapToConstruction;
public sealed class MapToConstructionModel : IObjectGroupChoicesOwner
{
	/// <summary>
	/// Instance being mapped; every nested binding change in the built mapping is recorded against
	/// it.
	/// </summary>
	private readonly ProductInstanceId _instanceToMapId;
	/// <summary>
	/// Binding groups sorted by path, created once in the constructor and shared by all later
	/// re-resolutions.
	/// </summary>
	private readonly List<BindingGroupChoice> _bindingChoices;
	internal event EventHandler? Changed;
	public SelectConstruction.ConstructionChoice Choice { get; }
	public bool ChangesNestedBindings { get; private set; }
	internal Commands.ConstructionMappingAnalysis Analysis { get; }
	internal IReadOnlyList<BindingGroupChoice> BindingChoices => _bindingChoices;
	/// <summary>
	/// Number of nested objects whose binding will be dropped. It is 0 whenever the shift needs no
	/// nested change. Example: groups of 2 and 3 instances that both lose their binding give 5.
	/// </summary>
	internal int ObjectsLosingBindingCount
	{
		get
		{
			if (!ChangesNestedBindings)
			{
				return 0;
			}
			int num = 0;
			foreach (BindingGroupChoice bindingChoice in _bindingChoices)
			{
				if (bindingChoice.Resolution.LosesBinding)
				{
					num += bindingChoice.Instances.Count;
				}
			}
			return num;
		}
	}
	public MapToConstructionModel(ProductInstanceId instanceToMapId, Commands.ConstructionMappingAnalysis analysis)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(instanceToMapId.IsValid, "instanceToMapId");
		Guard.ThrowIf.Argument.IsNull(analysis, "analysis");
		_instanceToMapId = instanceToMapId;
		Analysis = analysis;
		// Preselects the construction the instance is already mapped to, if it is among the
		// candidates. It is set in the initializer, before the `PropertyChanged` subscription
		// below, so it does not trigger `OnChoiceChanged`.
		Choice = new SelectConstruction.ConstructionChoice(analysis.ProductName, analysis.MappingCandidates.AsReadOnly())
		{
			SelectedCandidate = FindMappedCandidate()
		};
		// Groups are created aligned to the shift of the initial selection, with no current
		// construction.
		TransformationMatrix shift = SelectShift();
		_bindingChoices = BindingGroupChoice.CreateSortedByPath(this, analysis.BindingGroups, analysis.InstancesBoundToRemovedConstructions, analysis.BindingCandidates, shift, ProductInstanceId.Empty);
		ChangesNestedBindings = IsNestedBindingsChangeRequired(shift);
		// Subscribed last, so a selection change always finds the groups and
		// `ChangesNestedBindings` already set up.
		Choice.PropertyChanged += OnChoiceChanged;
	}
	public InstanceConstructionMapping BuildMapping()
	{
		ConstructionCandidate selectedCandidate = Choice.SelectedCandidate;
		// Building a mapping without a selected candidate throws.
		Guard.ThrowIf.Variable.IsNull(selectedCandidate, "selectedCandidate");
		ConstantList<NestedConstructionBindingTarget>.Builder nestedBindings = ConstantList.CreateBuilder<NestedConstructionBindingTarget>(0);
		ConstantList<ProductInstanceId>.Builder nestedUnbindings = ConstantList.CreateBuilder<ProductInstanceId>(0);
		// When the shift is identity, both nested lists stay empty and only the mapping to the
		// selected construction is emitted.
		if (ChangesNestedBindings)
		{
			foreach (BindingGroupChoice bindingChoice in _bindingChoices)
			{
				AddNestedBindingChanges(bindingChoice, nestedBindings, nestedUnbindings);
			}
		}
		return new InstanceConstructionMapping(_instanceToMapId, selectedCandidate.ConstructionId, new NestedConstructionBindingTargets(nestedBindings.MoveToConstant()), new NestedConstructionBindingRemovals(nestedUnbindings.MoveToConstant()));
	}
	/// <summary>
	/// Stores the selection on the group that was changed, then re-resolves every group, because a
	/// choice can affect the others. Only the other groups may keep their previous resolution for
	/// display; the changed group's own previous result is cleared.
	/// </summary>
	void IObjectGroupChoicesOwner.Apply(ObjectGroupChoice choice, ObjectGroupSelectionKind selection, ConstructionCandidate? candidate)
	{
		Guard.ThrowIf.Argument.IsNull(choice, "choice");
		choice.SetSelection(selection, candidate);
		foreach (BindingGroupChoice bindingChoice in _bindingChoices)
		{
			bool keepsPreviousResult = !ReferenceEquals(bindingChoice, choice);
			bindingChoice.UpdateResolution(CopyShiftOrigin.Drawn, keepsPreviousResult);
		}
		this.Changed?.Invoke(this, EventArgs.Empty);
	}
	/// <summary>
	/// A group resolved onto a construction yields one binding target per instance. Any other
	/// resolution yields one removal per instance, whether declined, not found or keeping its
	/// source binding.
	/// </summary>
	private static void AddNestedBindingChanges(BindingGroupChoice choice, ConstantList<NestedConstructionBindingTarget>.Builder nestedTargets, ConstantList<ProductInstanceId>.Builder nestedRemovals)
	{
		if (choice.Resolution.TryGetConstruction(out var construction))
		{
			foreach (CloneSourceObject instance in choice.Instances)
			{
				nestedTargets.Add(new NestedConstructionBindingTarget(ReadNestedInstanceId(instance), construction.ConstructionId));
			}
			return;
		}
		foreach (CloneSourceObject instance2 in choice.Instances)
		{
			nestedRemovals.Add(ReadNestedInstanceId(instance2));
		}
	}
	/// <summary>
	/// Throws if a bound object has no source nested instance id, since all of them must be nested
	/// in the mapped object.
	/// </summary>
	private static ProductInstanceId ReadNestedInstanceId(CloneSourceObject boundObject)
	{
		bool flag = boundObject.TryGetSourceNestedInstanceId(out var nestedInstanceId);
		Guard.ThrowIf.Invariant.Failed(flag, "Bound objects of the mapped object are nested in it");
		return nestedInstanceId;
	}
	/// <summary>
	/// Matches the currently mapped construction to a candidate by id. Returns null when the
	/// instance is unmapped or its construction is not offered.
	/// </summary>
	private ConstructionCandidate? FindMappedCandidate()
	{
		if (!Analysis.TryGetMappedConstruction(out var mappedConstruction))
		{
			return null;
		}
		foreach (ConstructionCandidate mappingCandidate in Analysis.MappingCandidates)
		{
			if (mappingCandidate.ConstructionId == mappedConstruction.Id)
			{
				return mappingCandidate;
			}
		}
		return null;
	}
	private void OnChoiceChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName == "SelectedCandidate")
		{
			// Captured before the recompute below: previous resolutions are kept only if nested
			// bindings were already changing before this selection.
			bool shouldKeepPreviousResults = ChangesNestedBindings;
			TransformationMatrix shift = SelectShift();
			foreach (BindingGroupChoice bindingChoice in _bindingChoices)
			{
				// Realign must run before `UpdateResolution`, because the resolution reads the
				// aligned candidates.
				bindingChoice.Realign(shift);
				bindingChoice.UpdateResolution(CopyShiftOrigin.Drawn, shouldKeepPreviousResults);
			}
			ChangesNestedBindings = IsNestedBindingsChangeRequired(shift);
			this.Changed?.Invoke(this, EventArgs.Empty);
		}
	}
	/// <summary>
	/// The shift takes the old placement onto the selected candidate's placement. The old placement
	/// is the mapped construction's placement, or the root construction placement in the host when
	/// there is none. Selecting the same placement gives identity, and no selection gives identity.
	/// </summary>
	private TransformationMatrix SelectShift()
	{
		ConstructionCandidate selectedCandidate = Choice.SelectedCandidate;
		if (selectedCandidate == null)
		{
			return TransformationMatrix.Identity;
		}
		if (Analysis.TryGetMappedConstructionPlacement(out var mappedConstructionPlacement))
		{
			return selectedCandidate.Placement * mappedConstructionPlacement.Inverse();
		}
		return selectedCandidate.Placement * Analysis.RootConstructionPlacementInHost.Inverse();
	}
	/// <summary>
	/// False when there are no binding groups. Otherwise true as soon as the shift does not align
	/// with identity.
	/// </summary>
	private bool IsNestedBindingsChangeRequired(TransformationMatrix shift)
	{
		if (_bindingChoices.Count != 0)
		{
			return !ConstructionPlacements.AlignsWith(shift, TransformationMatrix.Identity);
		}
		return false;
	}
}
