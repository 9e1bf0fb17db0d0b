/*
 * Builds one row of a fix page for a group of bound objects and turns the user's choice into a
 * binding change. The constructor collects the group's object ids into a constant set and sorts
 * the object names for a short description and a tooltip. It then builds the options: keep,
 * unbind, and one option per binding candidate in the order given. A candidate whose id equals the
 * level the group reports by height becomes the suggested option and the first selection;
 * otherwise keep is selected. Status, OutcomeText and WillBeFixed all derive from the selected
 * option, and TryBuildChange turns it into a change for every object id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using ClientCommands = Eldeza.Constructions.ClientCommands;
using ClientLogic = Eldeza.Constructions.ClientLogic;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix
{
    /// <summary>
    /// A row of the fix page about bound objects no longer within any inserted construction: the objects
    /// bound together, what happened to the construction they were bound to, and the choice what to do —
    /// keep the binding, unbind or move the objects to another construction in the tree.
    /// </summary>
    public sealed class BindingFixRowViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Names shown inline. For five names, the first three are joined with commas and then
        /// passed with the remaining count, 2, to NamesAndMore.
        /// </summary>
        private const int NamedObjectsLimit = 3;
        /// <summary>
        /// The tooltip lists names one per line, up to this count, before summing the rest the same
        /// way.
        /// </summary>
        private const int ToolTipObjectsLimit = 30;

        /// <summary>
        /// Ids of every object in the group; each change built by TryBuildChange covers all of
        /// them.
        /// </summary>
        private readonly ConstantSet<ProductInstanceId> _objectIds;
        /// <summary>
        /// The candidate option matching the group's level by height, or null when none matched.
        /// OutcomeText compares the selection against it by reference.
        /// </summary>
        private readonly FixOptionViewModel _optionByHeight;
        private FixOptionViewModel _selectedOption;
        private readonly List<FixOptionViewModel> _options = new();

        internal BindingFixRowViewModel(ConstructionBindingOutsideTreeGroup group,
            IReadOnlyList<ConstructionCandidate> sortedBindingCandidates)
        {
            Guard.ThrowIf.Argument.IsNull(group, nameof(group));
            Guard.ThrowIf.Argument.IsNull(sortedBindingCandidates, nameof(sortedBindingCandidates));

            ConstantSet<ProductInstanceId>.Builder idsBuilder =
                ConstantSet.CreateBuilder<ProductInstanceId>(group.Objects.Count);
            List<string> names = new(group.Objects.Count);
            foreach (BoundObject boundObject in group.Objects)
            {
                idsBuilder.Add(boundObject.Id);
                names.Add(boundObject.Name);
            }

            _objectIds = idsBuilder.MoveToConstant();

            // The names are sorted once, so the inline text and the tooltip start with the same
            // names in the same order.
            names.Sort(DisplayNameComparer.Instance);
            ObjectsText = DescribeObjects(names);
            ObjectsToolTip = ListObjects(names);

            ProblemText = group.TryGetInstanceWithTreeName(out string? treeName)
                ? string.Format(ClientCommands.Resources.Strings.BindingProblemBoundToInsertedTree, treeName)
                : ClientCommands.Resources.Strings.BindingProblemConstructionRemoved;

            FixOptionViewModel keepOption = FixOptionViewModel.Keep();
            _options.Add(keepOption);
            _options.Add(FixOptionViewModel.Unbind());
            // closestLevelId is only meaningful when TryGetLevelByHeight returns true, so the
            // match below also checks closestLevelKnown.
            ProductInstanceId closestLevelId = default;
            bool closestLevelKnown = group.TryGetLevelByHeight(ref closestLevelId);
            foreach (ConstructionCandidate candidate in sortedBindingCandidates)
            {
                FixOptionViewModel option = FixOptionViewModel.Construction(candidate, candidate.Path.Text);
                _options.Add(option);
                // If several candidates share the level's id, the last one becomes the suggestion.
                if (closestLevelKnown && candidate.ConstructionId == closestLevelId)
                {
                    _optionByHeight = option;
                }
            }

            // The suggested level is preselected when there is one; otherwise the row starts as
            // keep, which Status reports as not chosen.
            _selectedOption = _optionByHeight ?? keepOption;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public string ObjectsText { get; }

        public string ObjectsToolTip { get; }

        public string ProblemText { get; }

        public IReadOnlyList<FixOptionViewModel> Options => _options;

        public FixOptionViewModel SelectedOption
        {
            get => _selectedOption;
            set
            {
                // A null value is ignored. Re-selecting the same instance raises no event.
                if (value is null || ReferenceEquals(value, _selectedOption))
                {
                    return;
                }

                _selectedOption = value;
                // An empty property name signals that all properties changed, so bindings to
                // Status and OutcomeText refresh along with the selection.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            }
        }

        public FixRowStatus Status => WillBeFixed ? FixRowStatus.WillBeFixed : FixRowStatus.NotChosen;

        /// <summary>
        /// Unbind gives the unbound text. Keep gives the choose-construction prompt only when no
        /// level was suggested. A construction option gives the suggested-by-height text only when
        /// it is the suggested option itself; any other construction gives an empty string.
        /// </summary>
        public string OutcomeText =>
            _selectedOption.Unbinds
                ? ClientCommands.Resources.Strings.FixOutcomeBecomeUnbound
                : _selectedOption.KeepsAsIs
                    ? _optionByHeight is null
                        // Without a level suggested by height, point at the selector instead.
                        ? ClientCommands.Resources.Strings.FixOutcomeChooseConstruction
                        : string.Empty
                    : ReferenceEquals(_selectedOption, _optionByHeight)
                        ? ClientCommands.Resources.Strings.FixOutcomeSuggestedByHeight
                        : string.Empty;

        /// <summary>Number of the objects bound together in the row.</summary>
        internal int ObjectsCount => _objectIds.Count;

        /// <summary>Whether the selected option changes anything about the binding.</summary>
        internal bool WillBeFixed => !_selectedOption.KeepsAsIs;

        /// <summary>
        /// Returns false with a null change when the selected option neither unbinds nor yields a
        /// construction.
        /// </summary>
        internal bool TryBuildChange([MaybeNullWhen(false)] out ConstructionBindingChange change)
        {
            if (_selectedOption.Unbinds)
            {
                change = ConstructionBindingChange.Unbind(_objectIds);
                return true;
            }

            if (_selectedOption.TryGetConstruction(out ConstructionCandidate? construction))
            {
                change = ConstructionBindingChange.BindTo(_objectIds, construction.ConstructionId);
                return true;
            }

            change = null;
            return false;
        }

        [Localizable(false)]
        private static string DescribeObjects(List<string> sortedNames)
        {
            // Math.Min keeps GetRange within bounds when there are fewer names than the limit.
            // With zero names, the joined text is empty and no rest is added.
            int namedCount = Math.Min(sortedNames.Count, NamedObjectsLimit);
            string named = string.Join(", ", sortedNames.GetRange(0, namedCount));
            int restCount = sortedNames.Count - namedCount;
            if (restCount > 0)
            {
                named = ClientLogic.Resources.Strings.NamesAndMore(named, restCount);
            }

            return string.Format(ClientCommands.Resources.Strings.FixBoundObjects, sortedNames.Count, named);
        }

        private static string ListObjects(List<string> sortedNames)
        {
            int listedCount = Math.Min(sortedNames.Count, ToolTipObjectsLimit);
            string listed = string.Join(Environment.NewLine, sortedNames.GetRange(0, listedCount));
            int restCount = sortedNames.Count - listedCount;
            // With 30 or fewer names, the plain list is returned; with 32, the first 30 lines plus
            // a count of 2.
            return restCount > 0 ? ClientLogic.Resources.Strings.NamesAndMore(listed, restCount) : listed;
        }
    }
}
