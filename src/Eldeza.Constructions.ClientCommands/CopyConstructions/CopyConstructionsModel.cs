using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.ClientCommands.ObjectGroups;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions
{
    /// <summary>
    /// A copy dialog model: the groups of objects that will be created again, the decisions on them and how much will be copied or lost.
    /// </summary>
    /// <remarks>
    /// The copy has a single shift for every copied object, so all sources of one copy must share the same shift.
    /// </remarks>
    public sealed partial class CopyConstructionsModel : IObjectGroupChoicesOwner
    {
        private readonly List<ObjectGroupChoice> _choices = new List<ObjectGroupChoice>();
        private readonly List<CopyMappingGroupChoice> _mappingChoices = new List<CopyMappingGroupChoice>();
        private readonly Dictionary<ProductInstanceId, CopyMappingGroupChoice> _mappingChoicesBySource = new Dictionary<ProductInstanceId, CopyMappingGroupChoice>();
        private readonly ConstructionCloneSourcesAnalysis _analysis;
        private readonly List<BindingGroupChoice> _bindingChoices;
        private readonly ConstantList<CloneSourceInfo> _sources;

        /// <summary>
        /// Creates a copy dialog model.
        /// </summary>
        /// <param name="analysis">The analysis of the sources of the objects that are copied.</param>
        /// <param name="sources">The sources of the copied objects; they share one shift.</param>
        public CopyConstructionsModel(ConstructionCloneSourcesAnalysis analysis, ConstantList<CloneSourceInfo> sources)
        {
            Guard.ThrowIf.Argument.IsNull(analysis, nameof(analysis));
            // The sources must be initialized and non-empty, because the shared shift is read from
            // the first source.
            Guard.ThrowIf.Argument.IsStructNotInitialized(sources.IsValid, nameof(sources));
            Guard.ThrowIf.Argument.IsZero(sources.Count, nameof(sources));

            _analysis = analysis;
            _sources = sources;

            // Every source must align with the first source's shift; otherwise the invariant guard
            // throws.
            var drawnShift = GetSharedDrawnShift(sources);

            var currentConstructionId = analysis.CurrentConstructionId;

            // Mapping choices are created before binding choices, and before Placement, which is
            // built from them.
            AddMappingChoices(drawnShift, currentConstructionId);

            _bindingChoices = BindingGroupChoice.CreateSortedByPath(this, analysis.BindingGroups, analysis.InstancesBoundToRemovedConstructions, analysis.BindingCandidates, drawnShift, currentConstructionId);
            _choices.AddRange(_bindingChoices);

            // The automatic shift needs the placement, and the selected bound objects need the
            // resolutions it updates, so this order matters. The summary is created last, after
            // every choice is resolved.
            Placement = new CopyPlacement(_mappingChoices, drawnShift);
            ApplyAutoShift();
            SelectCopiedBoundObjects();
            Summary = new CopySummary(this, analysis, sources.Count);
        }

        /// <summary>
        /// Occurs when a choice was made or the copied objects changed because of a choice.
        /// </summary>
        internal event EventHandler? Changed;

        /// <summary>
        /// Determines whether the dialog has to be shown to the user.
        /// </summary>
        /// <remarks>
        /// The dialog is shown when a group that has objects and candidates gets no construction,
        /// or when such groups exist and the analysis rejected some roots.
        /// A binding group that accepts no construction without a decision does not count.
        /// </remarks>
        public bool RequiresChoice => IsChoiceRequired();

        /// <summary>
        /// Gets the model of the summary placed near copying.
        /// </summary>
        public CopySummary Summary { get; }

        /// <summary>
        /// Gets the choices for the mapping groups of the copied objects.
        /// </summary>
        internal IReadOnlyList<CopyMappingGroupChoice> MappingChoices => _mappingChoices;

        /// <summary>
        /// Gets the objects of the repository that are bound to the copied ones.
        /// </summary>
        internal IReadOnlyList<BindingGroupChoice> BindingChoices => _bindingChoices;

        /// <summary>
        /// Gets the objects that the analysis excluded from the copy together with their trees.
        /// </summary>
        internal IReadOnlyList<ConstructionCloneExcludedInstanceWithTree> ExcludedInstancesWithTree => _analysis.ExcludedInstancesWithTree.AsReadOnly();

        /// <summary>
        /// Gets where the copied objects are put relative to the constructions chosen for them.
        /// </summary>
        /// <remarks>
        /// Every copied object is placed by one shared shift.
        /// </remarks>
        internal CopyPlacement Placement { get; }

        /// <summary>
        /// Builds the copied objects with the made choices.
        /// </summary>
        /// <returns>
        /// The sources with the destinations resolved from the choices.
        /// </returns>
        public ConstantList<CloneSourceInfo> BuildResolvedSources()
        {
            var details = new ResolvedSourceDetails();

            // Exclusions are recorded first, then mapping, binding and the current construction
            // for unbound sources, in that order; how conflicts between these steps are handled
            // depends on ResolvedSourceDetails.
            ExcludeSourcesRejectedByAnalysis(details);
            AddMappingResolutions(details);
            AddBindingResolutions(details);
            PutUnboundSourcesOnCurrentConstruction(details);

            return ResolveSources(details);
        }

        /// <summary>
        /// Determines whether the source of the bound object is one of the copied objects - that is, whether the binding survives the copy.
        /// </summary>
        /// <param name="boundObject">An object of the repository that is bound to copied ones.</param>
        internal bool IsCopied(CloneSourceObject boundObject)
        {
            Guard.ThrowIf.Argument.IsNull(boundObject, nameof(boundObject));

            return !TryGetNotCopiedOwnerChoice(boundObject, out _);
        }

        /// <summary>
        /// Tries to determine the group of the copy that finishes binding an object of the repository.
        /// </summary>
        /// <param name="boundObject">An object of the repository that is bound to copied ones.</param>
        /// <param name="ownerChoice">
        /// When the method returns <c>true</c>, the mapping group of the source of <paramref name="boundObject"/> whose resolution has no construction.
        /// Otherwise <c>null</c>.
        /// </param>
        internal bool TryGetNotCopiedOwnerChoice(CloneSourceObject boundObject, [MaybeNullWhen(false)] out CopyMappingGroupChoice ownerChoice)
        {
            Guard.ThrowIf.Argument.IsNull(boundObject, nameof(boundObject));

            // An unmapped source counts as copied, so bindings to objects outside every mapping
            // group are kept.
            if (_mappingChoicesBySource.TryGetValue(boundObject.SourceId, out ownerChoice)
                && !ownerChoice.Resolution.TryGetConstruction(out _))
            {
                return true;
            }

            ownerChoice = null;
            return false;
        }

        void IObjectGroupChoicesOwner.Apply(ObjectGroupChoice choice, ObjectGroupSelectionKind selection, ConstructionCandidate? candidate)
        {
            Guard.ThrowIf.Argument.IsNull(choice, nameof(choice));

            // The shift is read before the selection is applied so that Recalculate can tell
            // whether the choice moved it.
            var shift = Placement.Shift;
            choice.SetSelection(selection, candidate);

            // Only an explicit candidate on a mapping group redefines the shared shift; binding
            // choices and automatic selections never move it.
            if (candidate is not null && choice is CopyMappingGroupChoice mappingChoice)
            {
                Placement.DefineBy(mappingChoice, candidate);
            }

            Recalculate(choice, shift);
        }

        /// <summary>
        /// Resets the shared shift to the one drawn before copying and reassigns the destinations.
        /// </summary>
        internal void ResetPlacementToDrawn()
        {
            var previousShift = Placement.Shift;
            Placement.ResetToDrawn();
            Recalculate(actedChoice: null, previousShift);
        }

        private static TransformationMatrix GetSharedDrawnShift(ConstantList<CloneSourceInfo> sources)
        {
            // The first source's shift is the reference; alignment goes through AlignsWith, not
            // exact equality.
            var drawnShift = sources[0].TransformBy;

            foreach (var source in sources)
            {
                Guard.ThrowIf.Invariant.Failed(ConstructionPlacements.AlignsWith(source.TransformBy, drawnShift), "All sources of one copy share the same shift");
            }

            return drawnShift;
        }

        private void AddMappingChoices(TransformationMatrix drawnShift, ProductInstanceId currentConstructionId)
        {
            foreach (var group in CopyGroupOrder.SortMappingGroups(_analysis.MappingGroups))
            {
                var choice = new CopyMappingGroupChoice(this, group, drawnShift, currentConstructionId);
                _choices.Add(choice);
                _mappingChoices.Add(choice);

                foreach (var instance in choice.Instances)
                {
                    // Every retained source is mapped by at most one group.
                    _mappingChoicesBySource.Add(instance.SourceId, choice);
                }
            }
        }

        private void ApplyAutoShift()
        {
            // When the placement matches the drawn shift, the resolutions created with the choices
            // are left as they are.
            if (!Placement.IsShiftedFromDrawn)
            {
                return;
            }

            RealignChoices();

            foreach (var choice in _choices)
            {
                // The resolutions follow the new shift origin; no previous resolution is kept, as
                // the user has seen none yet.
                choice.UpdateResolution(Placement.ShiftOrigin, keepPreviousResolution: false);
            }
        }

        private void RealignChoices()
        {
            var shift = Placement.Shift;

            foreach (var choice in _choices)
            {
                choice.Realign(shift);
            }
        }

        private void ExcludeSourcesRejectedByAnalysis(ResolvedSourceDetails details)
        {
            if (_analysis.TryGetRejectedRoots(out var rejectedRoots))
            {
                foreach (var root in rejectedRoots.Roots)
                {
                    // Rejected roots and excluded trees are removed from the copy before any
                    // resolution is added.
                    details.Exclude(root.SourceId);
                }
            }

            foreach (var instance in _analysis.ExcludedInstancesWithTree)
            {
                details.Exclude(instance.Instance.SourceId);
            }
        }

        private void AddMappingResolutions(ResolvedSourceDetails details)
        {
            foreach (var choice in _mappingChoices)
            {
                if (!choice.Resolution.TryGetConstruction(out var candidate))
                {
                    // A mapping group without a construction drops all of its instances from the
                    // copy.
                    foreach (var instance in choice.Instances)
                    {
                        details.Exclude(instance.SourceId);
                    }

                    continue;
                }

                foreach (var instance in choice.Instances)
                {
                    details.PutOnConstruction(instance.SourceId, candidate.ConstructionId);
                }
            }
        }

        private void AddBindingResolutions(ResolvedSourceDetails details)
        {
            foreach (var choice in _bindingChoices)
            {
                // A kept source binding needs no entry; otherwise a missing construction removes
                // the binding and a chosen one rebinds it.
                if (choice.Resolution.KeepsSourceBinding)
                {
                    continue;
                }

                if (!choice.Resolution.TryGetConstruction(out var candidate))
                {
                    foreach (var instance in choice.Instances)
                    {
                        details.RemoveBinding(instance);
                    }

                    continue;
                }

                foreach (var instance in choice.Instances)
                {
                    details.Bind(instance, candidate.ConstructionId);
                }
            }
        }

        private void PutUnboundSourcesOnCurrentConstruction(ResolvedSourceDetails details)
        {
            var currentConstructionId = _analysis.CurrentConstructionId;

            foreach (var sourceId in _analysis.UnboundSources)
            {
                details.PutOnConstruction(sourceId, currentConstructionId);
            }
        }

        /// <summary>
        /// Realigns the choices when the shared shift moved, updates the resolutions and the selected bound objects and raises <see cref="Changed"/>.
        /// </summary>
        /// <param name="actedChoice">The group of the choice where the decision was made; <c>null</c> when every decision is taken automatically.</param>
        /// <param name="previousShift">The shared shift before the change.</param>
        private void Recalculate(ObjectGroupChoice? actedChoice, TransformationMatrix previousShift)
        {
            // Choices are realigned, and their manual picks checked, only when the shared shift
            // actually moved.
            if (!ConstructionPlacements.AlignsWith(Placement.Shift, previousShift))
            {
                RealignChoices();
                DropMisalignedManualChoices();
            }

            UpdateResolutions(actedChoice);
            SelectCopiedBoundObjects();

            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the mapping choices whose chosen candidate is no longer aligned with the shared shift to the automatic selection.
        /// </summary>
        /// <remarks>
        /// The choice that defined the shared shift is never dropped.
        /// </remarks>
        private void DropMisalignedManualChoices()
        {
            foreach (var choice in _mappingChoices)
            {
                if (!Placement.IsDefinedBy(choice)
                    && choice.TryGetChosenCandidate(out var candidate)
                    && !choice.IsAligned(candidate))
                {
                    choice.SetSelection(ObjectGroupSelectionKind.Automatic, candidate: null);
                }
            }
        }

        /// <param name="actedChoice">The group of the choice where the decision was made; <c>null</c> when every decision is taken automatically.</param>
        private void UpdateResolutions(ObjectGroupChoice? actedChoice)
        {
            foreach (var choice in _choices)
            {
                // Every group but the one the user just acted on keeps the resolution the decision
                // replaced, to show it.
                var keepPreviousResolution = !ReferenceEquals(choice, actedChoice);
                choice.UpdateResolution(Placement.ShiftOrigin, keepPreviousResolution);
            }
        }

        private void SelectCopiedBoundObjects()
        {
            foreach (var choice in _bindingChoices)
            {
                // Bound objects are selected again after each resolution change, because whether a
                // binding survives depends on its owner's construction.
                choice.SelectIncludedInstances(IsCopied);
            }
        }

        private bool IsChoiceRequired()
        {
            var needsDecision = false;

            foreach (var choice in _choices)
            {
                if (!IsChoosable(choice))
                {
                    continue;
                }

                // A binding group that accepts no construction without a decision does not force the dialog.
                if (choice is BindingGroupChoice { AcceptsNoConstructionWithoutDecision: true })
                {
                    continue;
                }

                // One choosable group without a construction is enough to show the dialog; groups
                // that do have a construction require it only together with rejected roots.
                if (!choice.Resolution.TryGetConstruction(out _))
                {
                    return true;
                }

                needsDecision = true;
            }

            return needsDecision && _analysis.TryGetRejectedRoots(out _);
        }

        private static bool IsChoosable(ObjectGroupChoice choice)
        {
            // A group with no objects or no candidates has nothing to decide.
            return choice.Instances.Count > 0 && choice.Candidates.Count > 0;
        }
    }
}
