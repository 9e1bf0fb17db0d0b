/*
 * Presents one old building or level that a proposed construction replaces. The caption, level
 * choices, discrepancy tooltip and separate hint are computed once in the constructor. CanSeparate
 * and SelectedLevelChoice instead read the current state of the old element and the construction
 * on each call. The selected choice is never stored here: the getter derives it from the
 * construction, and the setter forwards the requested move, as does the separate command, to the
 * owning conversion view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Constructions.ClientLogic.OldLevelsConversion;
using ClientCommands = Eldeza.Constructions.ClientCommands;

namespace Eldeza.Constructions.ClientCommands.ConvertOldLevels
{
    /// <summary>
    ///   An old building or level being replaced, with the level choices offered for it
    ///   (<see cref="LevelChoices"/>).
    /// </summary>
    public sealed class ReplacedOldBuildingOrLevelViewModel
    {
        /// <summary>Separates a name from a level count.</summary>
        [Localizable(false)]
        private const string NameAndLevelCountSeparator = " · ";

        /// <summary>
        /// The old element and its proposed construction. IsChosen and the owner's move methods
        /// both work from these.
        /// </summary>
        private readonly ReplacedOldBuildingOrLevel _replacedOldBuildingOrLevel;
        private readonly ProposedConstruction _construction;
        /// <summary>
        /// The conversion view model that carries out separations and level moves for this row.
        /// </summary>
        private readonly ConvertOldBuildingsAndLevelsViewModel _owner;

        internal ReplacedOldBuildingOrLevelViewModel(ReplacedOldBuildingOrLevel oldBuildingOrLevel,
            ProposedConstruction construction, ConvertOldBuildingsAndLevelsViewModel owner)
        {
            Guard.ThrowIf.Argument.IsNull(oldBuildingOrLevel, nameof(oldBuildingOrLevel));
            Guard.ThrowIf.Argument.IsNull(construction, nameof(construction));
            Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));

            _replacedOldBuildingOrLevel = oldBuildingOrLevel;
            _construction = construction;
            _owner = owner;

            ProductName = oldBuildingOrLevel.ProductName;
            OldCaption = DescribeOldCaption(oldBuildingOrLevel, construction);
            // CreateLevelChoices also reports whether other existing levels match.
            // DescribeDiscrepancies needs that flag, so it must run afterwards.
            LevelChoices = CreateLevelChoices(oldBuildingOrLevel, construction, out bool hasOtherExistingLevels);
            DiscrepancyToolTip = DescribeDiscrepancies(oldBuildingOrLevel, construction, hasOtherExistingLevels);
            SeparateToolTip = construction.Kind == ConstructionKind.Level
                ? Eldeza.Constructions.ClientCommands.Resources.Strings.ConvertOldLevelsSeparateLevelHint
                : Eldeza.Constructions.ClientCommands.Resources.Strings.ConvertOldLevelsSeparateHint;
            // The command ignores its parameter and always separates the old element this row was
            // built for.
            SeparateCommand = new DelegateCommand(_ => owner.Separate(_replacedOldBuildingOrLevel));
        }

        public string ProductName { get; }

        /// <summary>The old element's name, with its level count for a building.</summary>
        public string OldCaption { get; }

        /// <summary>
        /// The discrepancies between the old element and its construction, one per line, or empty if there are none.
        /// </summary>
        public string DiscrepancyToolTip { get; }

        /// <summary>Whether there are any discrepancies.</summary>
        public bool HasDiscrepancy => DiscrepancyToolTip.Length > 0;

        /// <summary>
        /// Read from the old element on each call rather than cached.
        /// </summary>
        public bool CanSeparate => _replacedOldBuildingOrLevel.CanSeparate;

        public string SeparateToolTip { get; }

        public ICommand SeparateCommand { get; }

        /// <summary>
        /// The existing levels the old element could join and, where offered, a new level of its own.
        /// Empty when there is nothing to choose.
        /// </summary>
        public IReadOnlyList<LevelChoiceViewModel> LevelChoices { get; }

        /// <summary>Whether there is anything to choose about replacing the old element.</summary>
        public bool HasLevelChoice => LevelChoices.Count > 0;

        public LevelChoiceViewModel? SelectedLevelChoice
        {
            get
            {
                // Returns the first choice that IsChosen accepts, or null when none does, for
                // example when LevelChoices is empty.
                foreach (LevelChoiceViewModel choice in ReadOnlyListStatic.ToReadOnly(LevelChoices))
                {
                    if (IsChosen(choice))
                    {
                        return choice;
                    }
                }

                return null;
            }
            set
            {
                // A null value or a choice that is already in effect is ignored, so the owner is
                // not asked to repeat a move.
                if (value is null || IsChosen(value))
                {
                    return;
                }

                // A choice with an existing level joins that level; a choice without one gives the
                // old element a new level.
                ProposedConstruction? existingLevel = value.ExistingLevel;
                if (existingLevel is not null)
                {
                    _owner.MoveToExistingLevel(_replacedOldBuildingOrLevel, existingLevel);
                }
                else
                {
                    _owner.MoveToNewLevel(_replacedOldBuildingOrLevel);
                }
            }
        }

        private static List<LevelChoiceViewModel> CreateLevelChoices(ReplacedOldBuildingOrLevel oldBuildingOrLevel,
            ProposedConstruction construction, out bool hasOtherExistingLevels)
        {
            // SelectExistingLevelsAccepting returns the existing levels that accept the old
            // element. Through irreconcilableLevel, it also reports whether a separate new level
            // must be offered.
            List<ProposedConstruction> matchingLevels =
                OldBuildingsAndLevelsConversionProposal.SelectExistingLevelsAccepting(oldBuildingOrLevel,
                    out bool irreconcilableLevel);

            // Only more than one matching level counts as other levels. One match and no
            // irreconcilable level gives an empty list. Two matches give two existing-level
            // choices. One match with an irreconcilable level gives that level plus a new-level
            // choice.
            hasOtherExistingLevels = matchingLevels.Count > 1;
            if (!hasOtherExistingLevels && !irreconcilableLevel)
            {
                return new List<LevelChoiceViewModel>();
            }

            List<LevelChoiceViewModel> choices = matchingLevels
                .ConvertAll(existingLevel => LevelChoiceViewModel.OfExistingLevel(existingLevel));

            if (irreconcilableLevel)
            {
                // The new-level text names another insertion when one gives this element's start;
                // otherwise the plain new-level text is used.
                LevelChoiceViewModel noLevelChoice =
                    construction.TryGetOtherInsertionGivingStart(oldBuildingOrLevel, out ProposedConstruction? otherInsertion)
                        ? LevelChoiceViewModel.OfNewLevelSharedWith(otherInsertion)
                        : LevelChoiceViewModel.OfNewLevel();
                choices.Add(noLevelChoice);
            }

            return choices;
        }

        /// <summary>
        /// A new-level choice counts as chosen when the construction is a new level keeping this
        /// element's start, or when another insertion gives that start. An existing-level choice
        /// counts as chosen only when its level is the construction itself, by reference.
        /// </summary>
        private bool IsChosen(LevelChoiceViewModel choice)
        {
            ProposedConstruction? existingLevel = choice.ExistingLevel;
            return existingLevel is null
                ? _construction.IsNewLevelKeepingStartOf(_replacedOldBuildingOrLevel) ||
                  _construction.TryGetOtherInsertionGivingStart(_replacedOldBuildingOrLevel, out _)
                : ReferenceEquals(existingLevel, _construction);
        }

        private static string DescribeOldCaption(ReplacedOldBuildingOrLevel oldBuildingOrLevel,
            ProposedConstruction construction)
        {
            string name = DescribeOldName(oldBuildingOrLevel);

            // A building shows its name and level count, and a level shows its name alone. A
            // building-section role throws, because an old element is never expected to map to one
            // here.
            switch (construction.Role)
            {
                case ConversionRole.Building:
                    return string.Join(NameAndLevelCountSeparator,
                        name,
                        ClientCommands.Resources.StringsCountedNouns.Format(oldBuildingOrLevel.LevelCount, "LevelsCounted"));
                case ConversionRole.Level:
                    return name;
                case ConversionRole.BuildingSection:
                    throw new InvalidOperationException(
                        "An old building or level is replaced by a building, a building section or a level");
                default:
                    throw new InvalidEnumArgumentException("constructionRole", (int)construction.Role,
                        typeof(ConversionRole));
            }
        }

        private static string DescribeDiscrepancies(ReplacedOldBuildingOrLevel oldBuildingOrLevel,
            ProposedConstruction construction, bool hasOtherExistingLevels)
        {
            // The capacity matches the four checks below.
            List<string> discrepancies = new(capacity: 4);

            if (ConstructionDiscrepancies.OldLevelStartsElsewhereInPlan(construction, oldBuildingOrLevel))
            {
                discrepancies.Add(Constructions.ClientLogic.Resources.Strings.LevelStartShiftedInPlan);
            }

            if (ConstructionDiscrepancies.IsMarkedWithOtherName(construction, oldBuildingOrLevel))
            {
                discrepancies.Add(Constructions.ClientLogic.Resources.Strings.DifferentNames);
            }

            if (ConstructionDiscrepancies.IsMarkedWithOtherNumber(construction, oldBuildingOrLevel))
            {
                discrepancies.Add(Constructions.ClientLogic.Resources.Strings.DifferentNumbers);
            }

            if (hasOtherExistingLevels)
            {
                discrepancies.Add(Constructions.ClientLogic.Resources.Strings.OtherLevelsAtElevation);
            }

            // With no discrepancies, the join yields an empty string, which makes HasDiscrepancy
            // false.
            return string.Join(Environment.NewLine, discrepancies);
        }

        /// <summary>Levels without a building show their name; others show their quoted name and number.</summary>
        private static string DescribeOldName(ReplacedOldBuildingOrLevel oldBuildingOrLevel)
        {
            // Levels without a building are shown by their bare name, without quotes or number.
            if (oldBuildingOrLevel.IsLevelsWithoutBuilding)
            {
                return oldBuildingOrLevel.Name;
            }

            string caption = ConstructionCaptions.JoinNameAndNumber(oldBuildingOrLevel.Name, oldBuildingOrLevel.Number);
            return string.Format(ClientCommands.Resources.Strings.ConvertOldLevelsQuotedName, caption);
        }
    }
}
