/*
 * Builds the structured remarks shown under a construction's details: a change remark for an
 * existing construction that receives new children, and discrepancy remarks made either from a
 * plain title and text or from a construction discrepancy. Only the static factories create
 * instances, each checking its arguments and filling empty collections and an empty outcome where
 * the source has none. All values are fixed at creation except IsAdviceExpanded, which reads and
 * writes one flag on the owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Constructions.ClientLogic.OldLevelsConversion;
using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.Constructions.ClientCommands.ConvertOldLevels
{
    /// <summary>
    /// One structured remark of a conversion node, shown under the construction details.
    /// </summary>
    public sealed class ConstructionRemarkViewModel
    {
        /// <summary>
        /// Used only to share the advice expansion flag; every factory checks it for null.
        /// </summary>
        private readonly ConvertOldBuildingsAndLevelsViewModel _owner;

        /// <summary>
        /// Private so that instances come only from Change and the two Discrepancy factories.
        /// </summary>
        private ConstructionRemarkViewModel(string title, string text, bool isChange,
            IReadOnlyList<SameLevelLine> sameLevelLines, IReadOnlyList<string> advice, string outcomeIfIgnored,
            ConvertOldBuildingsAndLevelsViewModel owner)
        {
            Title = title;
            Text = text;
            IsChange = isChange;
            SameLevelLines = sameLevelLines;
            Advice = advice;
            OutcomeIfIgnored = outcomeIfIgnored;
            _owner = owner;
        }

        /// <summary>
        /// The short title. It is empty for plain remarks.
        /// </summary>
        public string Title { get; }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether the remark has a title.
        /// </summary>
        public bool HasTitle => Title.Length > 0;
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The message text.
        /// </summary>
        public string Text { get; }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether this remark describes a change.
        /// </summary>
        public bool IsChange { get; }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The lines of the same existing levels.
        /// </summary>
        public IReadOnlyList<SameLevelLine> SameLevelLines { get; }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// The suggested actions.
        /// </summary>
        public IReadOnlyList<string> Advice { get; }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether the remark has suggested actions.
        /// </summary>
        public bool HasAdvice => Advice.Count > 0;
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// What happens when the suggested actions are ignored.
        /// </summary>
        public string OutcomeIfIgnored { get; }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Whether the suggested actions are expanded.
        /// </summary>
        public bool IsAdviceExpanded
        {
            // The flag belongs to the owner, so every remark with the same owner shows the same
            // value; no change event is raised here.
            get => _owner.IsAdviceExpanded;
            set => _owner.IsAdviceExpanded = value;
        }
        //-------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Describes the new buildings and levels that are added to an existing construction.
        /// </summary>
        internal static ConstructionRemarkViewModel Change(ProposedConstruction existingConstruction,
            ConvertOldBuildingsAndLevelsViewModel owner)
        {
            // Both arguments are required; Remarks passes the node's own construction and owner.
            Guard.ThrowIf.Argument.IsNull(existingConstruction, "existingConstruction");
            Guard.ThrowIf.Argument.IsNull(owner, "owner");

            // The title depends only on the kind of the existing construction; an unknown kind
            // throws.
            ConstructionKind kind = existingConstruction.Kind;
            string title;
            switch (kind)
            {
                case ConstructionKind.Site:
                    title = Strings.ConvertOldLevelsExistingSiteChanges;
                    break;
                case ConstructionKind.Building:
                    title = Strings.ConvertOldLevelsExistingBuildingChanges;
                    break;
                case ConstructionKind.BuildingSection:
                    title = Strings.ConvertOldLevelsExistingBuildingSectionChanges;
                    break;
                case ConstructionKind.Level:
                    title = Strings.ConvertOldLevelsExistingLevelChanges;
                    break;
                case ConstructionKind.Custom:
                    title = Strings.ConvertOldLevelsExistingCustomConstructionChanges;
                    break;
                default:
                    throw new InvalidEnumArgumentException(nameof(kind), (int)kind, typeof(ConstructionKind));
            }

            // Counts new levels but keeps new buildings, since a single building is named in the
            // text.
            int newLevelCount = 0;
            var newBuildings = new List<ProposedConstruction>();
            foreach (ProposedConstruction child in Prisarix.Collections.WriteProtected.ReadOnly.List
                .ReadOnlyListStatic.ToReadOnly(existingConstruction.Children))
            {
                // Existing children are skipped; only new ones are described.
                if (child.IsExisting)
                    continue;

                ConstructionKind childKind = child.Kind;
                // A new child must be a building or a level; any other kind throws.
                switch (childKind)
                {
                    case ConstructionKind.Building:
                        newBuildings.Add(child);
                        break;
                    case ConstructionKind.Level:
                        newLevelCount++;
                        break;
                    case ConstructionKind.Custom:
                    case ConstructionKind.Site:
                    case ConstructionKind.BuildingSection:
                        throw new InvalidOperationException("A new child of an existing construction is a building or a level");
                    default:
                        throw new InvalidEnumArgumentException(nameof(childKind), (int)childKind, typeof(ConstructionKind));
                }
            }

            string text = DescribeAddedChildren(Prisarix.Collections.WriteProtected.ReadOnly.List
                .ReadOnlyListStatic.ToReadOnly(newBuildings), newLevelCount);
            // Marked as a change, with no same-level lines, advice or outcome.
            return new ConstructionRemarkViewModel(title, text, true, Array.Empty<SameLevelLine>(), Array.Empty<string>(),
                string.Empty, owner);
        }
        //-------------------------------------------------------------------------------------------------------------
        internal static ConstructionRemarkViewModel Discrepancy(string title, string text,
            ConvertOldBuildingsAndLevelsViewModel owner)
        {
            // An empty title is allowed and gives HasTitle false; the automatic separation reason
            // is passed this way.
            Guard.ThrowIf.Argument.IsNull(title, "title");
            Guard.ThrowIf.Argument.IsNull(text, "text");
            Guard.ThrowIf.Argument.IsNull(owner, "owner");

            return new ConstructionRemarkViewModel(title, text, false, Array.Empty<SameLevelLine>(), Array.Empty<string>(),
                string.Empty, owner);
        }
        //-------------------------------------------------------------------------------------------------------------
        internal static ConstructionRemarkViewModel Discrepancy(ConstructionDiscrepancy discrepancy,
            ConvertOldBuildingsAndLevelsViewModel owner)
        {
            Guard.ThrowIf.Argument.IsNull(discrepancy, "discrepancy");
            Guard.ThrowIf.Argument.IsNull(owner, "owner");

            // Copies the title, text, lines, advice and outcome from the discrepancy, marked as
            // not a change.
            return new ConstructionRemarkViewModel(discrepancy.Title, discrepancy.Text, false, discrepancy.SameLevelLines,
                discrepancy.Advice, discrepancy.OutcomeIfIgnored, owner);
        }
        //-------------------------------------------------------------------------------------------------------------
        private static string DescribeAddedChildren(Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<ProposedConstruction> newBuildings,
            int newLevelCount)
        {
            // With no new buildings only levels are counted; 3 new levels give the counted text
            // for 3, and 0 gives it for 0.
            if (newBuildings.Count == 0)
                return StringsCountedNouns.Format(newLevelCount, "LevelsAddedCounted");

            // The name is quoted, with an untitled fallback, only when there is exactly one new
            // building; otherwise it stays null.
            string buildingName = newBuildings.Count == 1
                ? string.Format(Strings.ConvertOldLevelsQuotedName, ObjectNames.OrUntitled(newBuildings[0].Name))
                : null;
            // With buildings and no levels: one building is named, while 2 buildings give the
            // counted buildings text for 2.
            if (newLevelCount == 0)
            {
                return buildingName == null
                    ? StringsCountedNouns.Format(newBuildings.Count, "BuildingsAddedCounted")
                    : string.Format(Strings.BuildingAddedNamed, buildingName);
            }

            // With 1 building and 4 levels the named pattern gets the quoted name and the counted
            // text for 4 levels.
            string levelsText = StringsCountedNouns.Format(newLevelCount, "LevelsCounted");
            if (buildingName != null)
                return string.Format(Strings.BuildingAndLevelsAddedNamed, buildingName, levelsText);

            // With 2 buildings and 4 levels both parts are counted and joined by the shared
            // pattern.
            string buildingsText = StringsCountedNouns.Format(newBuildings.Count, "BuildingsCounted");
            return string.Format(Strings.BuildingsAndLevelsAdded, buildingsText, levelsText);
        }
    }
}
