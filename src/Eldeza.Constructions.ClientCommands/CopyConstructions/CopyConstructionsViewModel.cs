/*
 * Backs the copy dialog window by wrapping one copy model. It builds one row per mapping group,
 * excluded instance and binding group, in that order, and exposes the placement texts, the summary
 * parts and a command that resets the placement. Names come from a CopyConstructionNames built
 * once from the model. When the model raises Changed, after a decision or a placement reset, every
 * row is refreshed and the summary parts are rebuilt. PropertyChanged is then raised for the
 * placement and summary properties so bound controls reread them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Eldeza.Constructions.ClientCommands.ObjectGroups;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Constructions.Commands;
using Eldeza.Windows.Input;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions
{
    public sealed class CopyConstructionsViewModel : INotifyPropertyChanged
    {
        private readonly CopyConstructionsModel _model;
        private readonly List<GroupRowViewModel> _rows = new List<GroupRowViewModel>();
        private readonly CopyConstructionNames _names;

        /// <summary>
        /// Gets the text about the roots the analysis rejected; empty when there are none.
        /// </summary>
        public TextWithNames RejectedRootText { get; }

        /// <summary>
        /// Determines whether the analysis rejected some roots.
        /// </summary>
        public bool HasRejectedRoot => !RejectedRootText.IsEmpty;

        private GroupRowViewModel? _selectedRow;

        public CopyConstructionsViewModel(CopyConstructionsModel model)
        {
            Guard.ThrowIf.Argument.IsNull(model, nameof(model));

            _model = model;
            _names = new CopyConstructionNames(model);

            // The rows need _names, so this runs after it is created; RejectedRootText must be set
            // before DescribeSummary, which reads HasRejectedRoot.
            AddRows();
            RejectedRootText = model.Summary.TryGetRejectedRootsText(out var rejectedRootText) ? rejectedRootText : TextWithNames.Empty;
            ResetPlacementCommand = new DelegateCommand(ResetPlacement);
            SummaryParts = DescribeSummary();
            // Starts at the first row that needs a decision; it is set on the field, so no
            // notification is raised during construction.
            _selectedRow = GroupRowViewModel.FindFirstRequiringDecision(_rows);

            // Subscribed last, once every member that OnModelChanged touches has been set.
            _model.Changed += OnModelChanged;
        }

        public IReadOnlyList<GroupRowViewModel> Rows => _rows;

        /// <summary>
        /// Gets or sets the group whose setting is shown. The first one requiring a decision when the window is opened.
        /// </summary>
        public GroupRowViewModel? SelectedRow
        {
            get => _selectedRow;
            set
            {
                // Reassigning the same row raises no PropertyChanged.
                if (ReferenceEquals(_selectedRow, value))
                {
                    return;
                }

                _selectedRow = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Determines whether the copied objects are shifted from where they were drawn.
        /// </summary>
        public bool IsPlacementShown => _model.Placement.IsShiftedFromDrawn;

        /// <summary>
        /// Gets the choice that defined the placement or the construction of the automatic shift. Empty otherwise.
        /// </summary>
        public string PlacementText
        {
            get
            {
                var placement = _model.Placement;

                // A group that defined the placement is shown as its source name mapped to the
                // candidate's destination name; otherwise the construction of the automatic shift,
                // if any, is named alone.
                if (placement.TryGetPlacementChoice(out var choice, out var candidate))
                {
                    var objects = _names.GetSourceName(choice);
                    return string.Format(Strings.SourceToTarget, objects, _names.GetDestinationName(candidate));
                }

                return placement.TryGetAutoShiftConstruction(out var autoShiftConstruction)
                    ? _names.GetDestinationName(autoShiftConstruction)
                    : string.Empty;
            }
        }

        /// <summary>
        /// Gets the full path of the copied objects and the full path of the picked construction. Empty while the copied objects are drawn where they were.
        /// </summary>
        public string PlacementFullPath
        {
            get
            {
                var placement = _model.Placement;

                // Same cases as PlacementText, but with the full source path and the candidate's
                // full path text.
                if (placement.TryGetPlacementChoice(out var choice, out var candidate))
                {
                    var objects = CopyConstructionNames.GetSourceFullPath(choice);
                    return string.Format(Strings.SourceToTarget, objects, candidate.Path.Text);
                }

                return placement.TryGetAutoShiftConstruction(out var autoShiftConstruction) ? autoShiftConstruction.Path.Text : string.Empty;
            }
        }

        /// <summary>
        /// Gets the reason for the automatic placement. Empty when there is no automatic shift to a construction.
        /// </summary>
        public string PlacementReasonText
        {
            get
            {
                var placement = _model.Placement;

                if (!placement.TryGetAutoShiftConstruction(out _))
                {
                    return string.Empty;
                }

                // Any automatic shift origin other than the current construction gets the
                // single-construction reason.
                return placement.ShiftOrigin == CopyShiftOrigin.AutoShiftToCurrentConstruction
                    ? Strings.CopyPlacementByCurrentConstruction
                    : Strings.CopyPlacementBySingleConstruction;
            }
        }

        /// <summary>
        /// Gets the command that puts the copied objects where they were drawn.
        /// </summary>
        public ICommand ResetPlacementCommand { get; }

        /// <summary>
        /// Replaced as a whole in OnModelChanged; the setter raises nothing, so OnModelChanged
        /// notifies for it itself.
        /// </summary>
        public IReadOnlyList<CopySummaryPartViewModel> SummaryParts { get; private set; }

        private static void AddSummaryPart(List<CopySummaryPartViewModel> parts, GroupRowStatus status, string format, int objectsCount)
        {
            // Outcomes with no objects are left out of the summary.
            if (objectsCount == 0)
            {
                return;
            }

            var objectsText = StringsCountedNouns.Format(objectsCount, "ObjectsCounted");
            parts.Add(new CopySummaryPartViewModel(status, string.Format(format, objectsText)));
        }

        private void AddRows()
        {
            // Root construction names are attached to the mapping rows only when there is more
            // than one mapping group.
            var attachesRootConstructionName = _model.MappingChoices.Count > 1;

            foreach (var choice in _model.MappingChoices)
            {
                _rows.Add(new CopyMappingRowViewModel(choice, _names, attachesRootConstructionName));
            }

            foreach (var instance in _model.ExcludedInstancesWithTree)
            {
                _rows.Add(new CopyExcludedInstanceRowViewModel(instance));
            }

            foreach (var choice in _model.BindingChoices)
            {
                _rows.Add(new CopyBindingRowViewModel(choice, _model, _names));
            }
        }

        private List<CopySummaryPartViewModel> DescribeSummary()
        {
            var (copiedInConstructionObjectsCount, copiedNotInConstructionObjectsCount, notReplacedObjectsCount) = _model.Summary.CountObjectsByOutcome();

            // With nothing left uncopied, no binding lost and no rejected root, a single part
            // states that everything is copied. Otherwise each outcome with a nonzero count gets a
            // part; for counts 5, 0 and 2 that is a copied part and a losing-binding part. If
            // roots were rejected but all three counts are zero, the list is empty.
            if (copiedNotInConstructionObjectsCount == 0 && notReplacedObjectsCount == 0 && !HasRejectedRoot)
            {
                return new List<CopySummaryPartViewModel> { new CopySummaryPartViewModel(GroupRowStatus.OnConstruction, Strings.CopySummaryEverythingCopied) };
            }

            var parts = new List<CopySummaryPartViewModel>(3);
            AddSummaryPart(parts, GroupRowStatus.OnConstruction, Strings.CopySummaryCopied, copiedInConstructionObjectsCount);
            AddSummaryPart(parts, GroupRowStatus.NotCopied, Strings.CopySummaryNotCopied, copiedNotInConstructionObjectsCount);
            AddSummaryPart(parts, GroupRowStatus.LosesBinding, Strings.CopySummaryLosingBinding, notReplacedObjectsCount);
            return parts;
        }

        private void OnModelChanged(object? sender, EventArgs e)
        {
            foreach (var row in _rows)
            {
                row.Refresh();
            }

            // The counts depend on the resolutions the model just updated, so they are recounted
            // on every change.
            SummaryParts = DescribeSummary();

            OnPropertyChanged(nameof(IsPlacementShown));
            OnPropertyChanged(nameof(PlacementText));
            OnPropertyChanged(nameof(PlacementFullPath));
            OnPropertyChanged(nameof(PlacementReasonText));
            OnPropertyChanged(nameof(SummaryParts));
        }

        private void ResetPlacement(object? parameter)
        {
            // The model recalculates and raises Changed, which reaches OnModelChanged; the command
            // parameter is not used.
            _model.ResetPlacementToDrawn();
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, as in the SelectedRow setter.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
