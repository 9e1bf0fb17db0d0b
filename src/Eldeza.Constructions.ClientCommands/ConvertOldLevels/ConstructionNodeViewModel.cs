/*
 * Wraps one proposed construction as a bindable row of the conversion tree and its details pane,
 * exposing captions, elevation, plan start, remarks, typical-level text, level product choice and
 * editable name and number. Every getter reads the construction afresh, and edits are handed to
 * the owner (SetLevelProduct, Rename, SetNumber) rather than applied here. Because nothing is
 * cached, the owner must call the matching Refresh method after it changes the construction so
 * that bindings read again. Filter membership is pushed in through SetInFilter and then announced
 * by RefreshFilter, and expansion is kept apart for the filtered and the unfiltered tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientLogic.OldLevelsConversion;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Constructions.ClientCommands.ConvertOldLevels
{
    /// <summary>
    /// The row wrapper for one level row in the conversion tree.
    /// </summary>
    public sealed class ConstructionNodeViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Limits how many level names DescribeTypicalLevel writes out; with 8 distinct levels only
        /// the first 5 are named, while the full count 8 is still passed to
        /// QuotedNameList.JoinFirst.
        /// </summary>
        private const int MaxLevelNamesInTypicalLevelToolTip = 5;

        /// <summary>
        /// Supplies the filter mode, level product choices and products, and carries out edits; the
        /// constructor rejects null, so it is always set.
        /// </summary>
        private readonly ConvertOldBuildingsAndLevelsViewModel _owner;
        /// <summary>
        /// Changed only by SetInFilter and read by IsShownInTree only while the owner limits the
        /// tree to existing changes, so it has no effect in the unfiltered tree.
        /// </summary>
        private bool _isInFilter;
        /// <summary>
        /// Stays null until SetParentConstruction is called; IsAddedToExisting then treats the node
        /// as not added to an existing construction.
        /// </summary>
        private ProposedConstruction _parentConstruction;
        /// <summary>
        /// Separate expansion flags for the unfiltered and filtered tree let switching the filter
        /// keep each view's own expansion; both start expanded.
        /// </summary>
        private bool _isExpandedWithoutFilter = true;
        private bool _isExpandedInFilter = true;

        /// <summary>
        /// The construction and owner are checked for null, but otherInsertion is stored as given
        /// and may be null.
        /// </summary>
        internal ConstructionNodeViewModel(ProposedConstruction construction, ProposedConstruction otherInsertion,
            ConvertOldBuildingsAndLevelsViewModel owner)
        {
            Guard.ThrowIf.Argument.IsNull(construction, "construction");
            Guard.ThrowIf.Argument.IsNull(owner, "owner");

            Construction = construction;
            OtherInsertion = otherInsertion;
            _owner = owner;
        }

        /// <summary>
        /// Notifies of property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The children of this node.
        /// </summary>
        public ObservableCollection<ConstructionNodeViewModel> Children { get; } = 
            new ObservableCollection<ConstructionNodeViewModel>();

        /// <summary>
        /// The kind shown with the construction.
        /// </summary>
        public ConstructionKind Kind => Construction.Kind;
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether the construction exists already.
        /// </summary>
        public bool IsExisting => Construction.IsExisting;
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether new constructions are added below the construction.
        /// </summary>
        public bool ReceivesNewChildren => Construction.ReceivesNewChildren;
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether the construction is new and added to an existing construction.
        /// </summary>
        public bool IsAddedToExisting => !IsExisting && (_parentConstruction?.IsExisting ?? false);
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether the construction is shown in the current tree view.
        /// </summary>
        public bool IsShownInTree => !_owner.IsTreeLimitedToExistingChanges || _isInFilter;
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The construction name followed by the number, or the number alone.
        /// </summary>
        public string Caption => ConstructionCaptions.JoinNameAndNumber(Construction.Name, Construction.Number);
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The construction elevation, or an empty text when the construction has no elevation.
        /// </summary>
        public string ElevationText
        {
            // The default elevation only satisfies the ref parameter; it is formatted only when
            // TryGetElevation returns true.
            get
            {
                Meter elevation = default;
                return Construction.TryGetElevation(ref elevation)
                    ? LevelElevations.Format(elevation)
                    : string.Empty;
            }
        }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// All discrepancy remarks joined as a tool tip, or an empty text when there are none.
        /// </summary>
        public string DiscrepancyToolTip
        {
            // Builds one line per discrepancy remark, taking the title when there is one and the
            // text otherwise; the change remark added by Remarks is not part of it, and
            // HasDiscrepancy rebuilds this text on each read.
            get
            {
                var texts = new List<string>();
                foreach (ConstructionRemarkViewModel remark in SelectDiscrepancyRemarks())
                    texts.Add(remark.HasTitle ? remark.Title : remark.Text);
                return string.Join(Environment.NewLine, texts);
            }
        }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether the construction has a discrepancy tool tip.
        /// </summary>
        public bool HasDiscrepancy => DiscrepancyToolTip.Length > 0;
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The structured remarks shown in the construction details pane.
        /// </summary>
        public IReadOnlyList<ConstructionRemarkViewModel> Remarks
        {
            get
            {
                // SelectDiscrepancyRemarks returns a new list on each call, so inserting the
                // change remark never adds up across reads.
                List<ConstructionRemarkViewModel> remarks = SelectDiscrepancyRemarks();
                // The change remark goes first, ahead of the automatic separation reason and the
                // discrepancies.
                if (ReceivesNewChildren)
                    remarks.Insert(0, ConstructionRemarkViewModel.Change(Construction, _owner));
                return remarks;
            }
        }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether the construction has an assigned typical level.
        /// </summary>
        public bool HasTypicalLevel => Construction.TypicalLevel != null;
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The heading text of the typical level group.
        /// </summary>
        public string TypicalLevelLabel
        {
            get
            {
                ProposedTypicalLevel typicalLevel = Construction.TypicalLevel;
                if (typicalLevel == null)
                    return string.Empty;

                // With a typical level numbered 3 the numbered label is formatted with 3; without
                // a number the plain label is used.
                return typicalLevel.TryGetNumber(out int number)
                    ? string.Format(Strings.ConvertOldLevelsNumberedTypicalLevelLabel, number)
                    : Strings.ConvertOldLevelsTypicalLevelLabel;
            }
        }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The tool tip of the typical level group with up to five distinct level names.
        /// </summary>
        public string TypicalLevelToolTip
        {
            get
            {
                ProposedTypicalLevel typicalLevel = Construction.TypicalLevel;
                // Empty text when no typical level is assigned, matching HasTypicalLevel being
                // false.
                return typicalLevel != null ? DescribeTypicalLevel(typicalLevel) : string.Empty;
            }
        }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether this node is a new level that can be assigned a level product.
        /// </summary>
        public bool IsNewLevel => Kind == ConstructionKind.Level && !IsExisting;
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The level product choices offered for this node.
        /// </summary>
        public IReadOnlyList<LevelProductChoiceViewModel> LevelProductChoices =>
            IsNewLevel ? _owner.SelectLevelProductChoices(Construction) : _owner.CommonLevelProductChoices;
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The level product choice of the node identified by <see cref="Construction"/>.
        /// </summary>
        /// <remarks>
        /// Only new levels have a choice.
        /// </remarks>
        public LevelProductChoiceViewModel SelectedLevelProductChoice
        {
            get
            {
                // Existing levels and other kinds never report a choice, even though
                // LevelProductChoices still offers them the common choices.
                if (!IsNewLevel)
                    return null;

                // A choice counts as selected when both its typical level and its existing level
                // product equal the construction's; when none matches the result is null.
                foreach (LevelProductChoiceViewModel choice in LevelProductChoices)
                {
                    if (IsChosen(choice))
                        return choice;
                }

                return null;
            }
            set
            {
                // Null, a non-new level or the choice already in effect cause no owner call;
                // otherwise the owner applies the change, and this node reads it back from the
                // construction later.
                if (value == null || !IsNewLevel || IsChosen(value))
                    return;
                _owner.SetLevelProduct(this, value);
            }
        }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether the node in the displayed tree view is expanded.
        /// </summary>
        public bool IsExpanded
        {
            // Reads the flag of whichever tree mode the owner is in at the moment of the call.
            get => _owner.IsTreeLimitedToExistingChanges ? _isExpandedInFilter : _isExpandedWithoutFilter;
            set
            {
                // Compared in the current mode, so setting the same value raises no event.
                if (IsExpanded == value)
                    return;
                // Only the current mode's flag is written; the other mode keeps its own expansion.
                if (_owner.IsTreeLimitedToExistingChanges)
                    _isExpandedInFilter = value; else _isExpandedWithoutFilter = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The translated kind of the construction.
        /// </summary>
        public string KindText => DescribeKind(Construction);
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The products rooted at the construction when it is the new site; otherwise none.
        /// </summary>
        public IReadOnlyList<ProposedProductViewModel> ProductsRootedAtNewSite =>
            Construction.IsNewSite
                ? _owner.SelectProductsRootedAt(Construction).ConvertAll(product => new ProposedProductViewModel(product))
                : Array.Empty<ProposedProductViewModel>();
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether the construction is the new site.
        /// </summary>
        public bool IsNewSite => Construction.IsNewSite;
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether the construction name and number can be changed.
        /// </summary>
        public bool CanRename => Construction.CanRename;
        //-------------------------------------------------------------------------------------------------------------
        public string NameText
        {
            // Read straight from the construction, so a rename done by the owner shows after
            // NameText is announced again.
            get => Construction.Name;
            set
            {
                // Null throws, but empty or blank text passes on; the indexer reports blank names
                // instead.
                Guard.ThrowIf.Argument.IsNull(value, "value");

                // An unchanged name or a construction that cannot be renamed causes no owner call.
                if (!CanRename || value == Construction.Name)
                    return;
                _owner.Rename(this, value);
            }
        }
        //-------------------------------------------------------------------------------------------------------------
        public string NumberText
        {
            // Read straight from the construction, like NameText.
            get => Construction.Number;
            set
            {
                // Null throws; any other text, including empty, is accepted.
                Guard.ThrowIf.Argument.IsNull(value, "value");

                // An unchanged number or a construction that cannot be renamed causes no owner
                // call.
                if (!CanRename || value == Construction.Number)
                    return;
                // The owner sets the number; this node changes nothing itself.
                _owner.SetNumber(this, value);
            }
        }
        //-------------------------------------------------------------------------------------------------------------
        public string Error => string.Empty;
        //-------------------------------------------------------------------------------------------------------------
        public string this[string columnName] =>
            columnName == nameof(NameText) && CanRename && string.IsNullOrWhiteSpace(NameText)
                ? Strings.ConvertOldLevelsEnterName
                : string.Empty;
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The elevation detail shown with the selected construction, or an empty text when it has no elevation.
        /// </summary>
        public string ElevationDetailsText
        {
            get
            {
                // Same elevation test as ElevationText, but the formatted value is put into the
                // labelled details text.
                Meter elevation = default;
                return Construction.TryGetElevation(ref elevation)
                    ? string.Format(Strings.ConvertOldLevelsElevation, LevelElevations.Format(elevation))
                    : string.Empty;
            }
        }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The plan-start detail shown with the selected construction.
        /// </summary>
        public string PlanStartDetailsText => DescribePlanStart(Construction);
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The old buildings and levels that are replaced by the construction.
        /// </summary>
        public IReadOnlyList<ReplacedOldBuildingOrLevelViewModel> ReplacedOldBuildingsOrLevels
        {
            get
            {
                // Uses the list that includes coinciding levels, the same one
                // HasReplacedOldBuildingsOrLevels counts.
                IReadOnlyList<ReplacedOldBuildingOrLevel> replaced = Construction.ReplacedOldBuildingsOrLevelsWithCoincidingLevels;
                var rows = new List<ReplacedOldBuildingOrLevelViewModel>(replaced.Count);
                // Each read creates new row view models in the order of the construction's list.
                foreach (ReplacedOldBuildingOrLevel old in Prisarix.Collections.WriteProtected.ReadOnly.List
                    .ReadOnlyListStatic.ToReadOnly(replaced))
                    rows.Add(new ReplacedOldBuildingOrLevelViewModel(old, Construction, _owner));
                return rows;
            }
        }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether the construction replaces at least one old building or level.
        /// </summary>
        public bool HasReplacedOldBuildingsOrLevels => Construction.ReplacedOldBuildingsOrLevelsWithCoincidingLevels.Count > 0;
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The heading text of the replaced section.
        /// </summary>
        public string ReplacedOldBuildingsOrLevelsHeader => Construction.Kind == ConstructionKind.Level
            ? Strings.ConvertOldLevelsReplacedOldLevels
            : Strings.ConvertOldLevelsReplacedOldBuildings;

        /// <summary>
        /// The construction of this node.
        /// </summary>
        internal ProposedConstruction Construction { get; }
        //-------------------------------------------------------------------------------------------------------------
        internal ProposedConstruction OtherInsertion { get; }
        //-------------------------------------------------------------------------------------------------------------
        internal void RefreshCaption()
        {
            // One call announces the caption, the whole discrepancy group and the replaced list,
            // so RefreshNameAndNumber needs to call only this.
            OnPropertyChanged(nameof(Caption));
            RefreshDiscrepancies();
            OnPropertyChanged(nameof(ReplacedOldBuildingsOrLevels));
        }
        //-------------------------------------------------------------------------------------------------------------
        internal void RefreshDiscrepancies()
        {
            // Tool tip, its flag and Remarks come from the same discrepancy selection, so they are
            // announced together.
            OnPropertyChanged(nameof(DiscrepancyToolTip));
            OnPropertyChanged(nameof(HasDiscrepancy));
            OnPropertyChanged(nameof(Remarks));
        }
        //-------------------------------------------------------------------------------------------------------------
        internal void SetInFilter(bool isInFilter) => _isInFilter = isInFilter;
        //-------------------------------------------------------------------------------------------------------------
        internal void SetParentConstruction(ProposedConstruction parentConstruction)
        {
            // Only stored; no change event is raised, so IsAddedToExisting bindings update on the
            // next refresh.
            _parentConstruction = parentConstruction;
        }
        //-------------------------------------------------------------------------------------------------------------
        internal void RefreshFilter(bool isFilterTurnedOn)
        {
            // Turning the filter on always reopens the filtered view fully; turning it off leaves
            // the unfiltered flag as it was.
            if (isFilterTurnedOn)
                _isExpandedInFilter = true;
            // IsExpanded is announced too because its getter now reads the other flag.
            OnPropertyChanged(nameof(IsShownInTree));
            OnPropertyChanged(nameof(IsExpanded));
        }
        //-------------------------------------------------------------------------------------------------------------
        internal void RefreshNameAndNumber()
        {
            // Name and number first, then the caption and what RefreshCaption announces with it.
            OnPropertyChanged(nameof(NameText));
            OnPropertyChanged(nameof(NumberText));
            RefreshCaption();
        }
        //-------------------------------------------------------------------------------------------------------------
        internal void RefreshTypicalLevel()
        {
            // A typical level change affects its labels, discrepancies and remarks, and also the
            // level product choices and selection, since IsChosen compares the typical level.
            OnPropertyChanged(nameof(HasTypicalLevel));
            OnPropertyChanged(nameof(TypicalLevelLabel));
            OnPropertyChanged(nameof(TypicalLevelToolTip));
            OnPropertyChanged(nameof(DiscrepancyToolTip));
            OnPropertyChanged(nameof(HasDiscrepancy));
            OnPropertyChanged(nameof(Remarks));
            OnPropertyChanged(nameof(LevelProductChoices));
            OnPropertyChanged(nameof(SelectedLevelProductChoice));
        }
        //-------------------------------------------------------------------------------------------------------------
        internal void RefreshAll() => OnPropertyChanged(string.Empty);
        //-------------------------------------------------------------------------------------------------------------
        private bool IsChosen(LevelProductChoiceViewModel choice) =>
            choice.TypicalLevel == Construction.TypicalLevel &&
            choice.ExistingLevelProduct == Construction.ExistingLevelProduct;
        //-------------------------------------------------------------------------------------------------------------
        private List<ConstructionRemarkViewModel> SelectDiscrepancyRemarks()
        {
            // Returns a new list on each call, which Remarks relies on when it inserts into it.
            IReadOnlyList<ConstructionDiscrepancy> discrepancies = ConstructionDiscrepancies.Select(Construction);
            // The extra capacity leaves room for the separation remark added here and the change
            // remark Remarks may insert.
            var remarks = new List<ConstructionRemarkViewModel>(discrepancies.Count + 2);
            // An automatic separation reason becomes an untitled remark, so the tool tip shows its
            // text.
            if (Construction.TryGetAutomaticSeparationReason(out string automaticSeparationReason))
                remarks.Add(ConstructionRemarkViewModel.Discrepancy(string.Empty, automaticSeparationReason, _owner));
            foreach (ConstructionDiscrepancy discrepancy in discrepancies)
                remarks.Add(ConstructionRemarkViewModel.Discrepancy(discrepancy, _owner));
            return remarks;
        }
        //-------------------------------------------------------------------------------------------------------------
        private static string DescribePlanStart(ProposedConstruction construction)
        {
            // The defaults only satisfy the ref parameters; they are used only when
            // TryGetPlanStart returns true.
            Meter x = default, y = default;
            ProposedConstruction reference = default;
            if (!construction.TryGetPlanStart(ref x, ref y, ref reference))
                return string.Empty;
            // A plan start at the origin is shown as no detail at all.
            if (PlanCoordinates.IsAtOrigin(x, y))
                return string.Empty;

            // x is formatted into point and y into coordinates, which are passed in that order.
            string point = PlanCoordinates.Format(x);
            string coordinates = PlanCoordinates.Format(y);
            // A building reference needs no name in the text, while a construction outside
            // buildings is named; a level reference or an unknown role throws.
            switch (reference.Role)
            {
                case ConversionRole.Building:
                    return string.Format(Strings.ConvertOldLevelsPlanStartFromBuilding, point, coordinates);
                case ConversionRole.ConstructionOutsideBuildings:
                    return string.Format(Strings.ConvertOldLevelsPlanStartFrom, point, coordinates, reference.Name);
                case ConversionRole.Level:
                    throw new InvalidOperationException("The start of a level is measured from a building or a construction outside buildings");
                default:
                    throw new InvalidEnumArgumentException("referenceRole", (int)reference.Role, typeof(ConversionRole));
            }
        }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns the translated kind of a proposed construction, including whether it exists already.
        /// </summary>
        /// <param name="construction">The construction to describe.</param>
        /// <returns>The translated kind description.</returns>
        private static string DescribeKind(ProposedConstruction construction)
        {
            // The new site is tested before its kind, so it gets its own text whatever its kind
            // is.
            if (construction.IsNewSite)
                return Strings.ConvertOldLevelsNewSite;

            ConstructionKind kind = construction.Kind;
            // New constructions are described only as levels or buildings; other kinds throw here.
            if (!construction.IsExisting)
            {
                switch (kind)
                {
                    case ConstructionKind.Level:
                        return Strings.ConvertOldLevelsNewLevel;
                    case ConstructionKind.Building:
                        return Strings.ConvertOldLevelsNewBuilding;
                    case ConstructionKind.Custom:
                    case ConstructionKind.Site:
                    case ConstructionKind.BuildingSection:
                        throw new InvalidOperationException("A new construction is a level, a building or the new site");
                    default:
                        throw new InvalidEnumArgumentException(nameof(kind), (int)kind, typeof(ConstructionKind));
                }
            }

            // Existing constructions of any of the five kinds get the kind noun put into one
            // shared pattern.
            string nounKind;
            switch (kind)
            {
                case ConstructionKind.Site:
                    nounKind = Strings.SiteKind;
                    break;
                case ConstructionKind.Building:
                    nounKind = Strings.BuildingKind;
                    break;
                case ConstructionKind.BuildingSection:
                    nounKind = Strings.BuildingSectionKind;
                    break;
                case ConstructionKind.Level:
                    nounKind = Strings.LevelKind;
                    break;
                case ConstructionKind.Custom:
                    nounKind = Strings.CustomKind;
                    break;
                default:
                    throw new InvalidEnumArgumentException(nameof(kind), (int)kind, typeof(ConstructionKind));
            }
            return string.Format(Strings.ConvertOldLevelsExistingKind, nounKind);
        }
        //-------------------------------------------------------------------------------------------------------------
        private static string DescribeTypicalLevel(ProposedTypicalLevel typicalLevel)
        {
            // For 7 distinct levels, namedCount is 5, so names holds the first 5 captions and
            // JoinFirst gets the total 7.
            IReadOnlyList<ProposedConstruction> levels = typicalLevel.DistinctLevels;
            int namedCount = Math.Min(levels.Count, MaxLevelNamesInTypicalLevelToolTip);
            var names = new List<string>(namedCount);
            for (int i = 0; i < namedCount; i++)
            {
                ProposedConstruction level = levels[i];
                names.Add(ConstructionCaptions.JoinNameAndNumber(level.Name, level.Number));
            }

            string levelNames = QuotedNameList.JoinFirst(names, levels.Count);
            // The result is the typical level name, a colon, then the list.
            return JoinNameAndList(typicalLevel.Name, levelNames);
        }
        //-------------------------------------------------------------------------------------------------------------
        [Localizable(false)]
        private static string JoinNameAndList(string name, string list) => $"{name}: {list}";
        //-------------------------------------------------------------------------------------------------------------
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
