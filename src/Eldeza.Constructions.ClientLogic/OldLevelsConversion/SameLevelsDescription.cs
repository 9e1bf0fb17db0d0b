/*
 * Builds a ConstructionDiscrepancy for two or more proposed levels that coincide, given in tree
 * order. Describe wraps each level in a SameLevel holding its formatted elevation and the distinct
 * product names of what it replaces. It picks a reference level: the first existing level, or else
 * the level replacing the most products. It then writes one line per level, with the reference
 * placed where its elevation first appears, and flags elevation and rotation differences as it
 * goes. Title, advice list and outcome text then follow from those flags and from how the levels
 * are linked: by a shared number or by a blank number.
 */
namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Eldeza.ModelsRepository.BasicData.Constructions;
    using Prisarix.Collections.WriteProtected.Constant.List;
    using Prisarix.Collections.WriteProtected.ReadOnly.List;

    internal static class SameLevelsDescription
    {
        /// <summary>
        /// Caches, per level, the elevation text and the distinct product names so that
        /// comparisons, line text and counts all reuse one computed value.
        /// </summary>
        private sealed class SameLevel
        {
            internal SameLevel(ProposedConstruction level, string elevation, ConstantList<string> productNames)
            {
                Guard.ThrowIf.Argument.IsNull(level);
                Guard.ThrowIf.Argument.IsNull(elevation);
                // ConstantList is a struct, so this rejects a default instance rather than a null.
                Guard.ThrowIf.Argument.IsStructNotInitialized(productNames.IsValid);
                this.Level = level;
                this.Elevation = elevation;
                this.ProductNames = productNames;
            }

            internal ProposedConstruction Level { get; }

            internal string Elevation { get; }

            internal ConstantList<string> ProductNames { get; }
        }

        [Localizable(false)]
        private const string ValueSeparator = ", ";

        /// <summary>
        /// Needs at least two levels, otherwise the precondition throws; DescribeRenaming later
        /// throws unless the levels share a non-blank number or one has a blank number.
        /// </summary>
        internal static ConstructionDiscrepancy Describe(ReadOnlyList<ProposedConstruction> levelsInTreeOrder)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(levelsInTreeOrder.IsValid);
            Guard.ThrowIf.Precondition.Failed(
                levelsInTreeOrder.Count > 1,
                "Same levels are at least two levels");
            var sameLevels = SelectSameLevels(levelsInTreeOrder);
            var existingLevel = FindExistingLevel(sameLevels);
            // An existing level always wins as reference; SelectReferenceLevel is only consulted
            // when every level is new.
            var referenceLevel = existingLevel ?? SelectReferenceLevel(sameLevels);
            var referencePlacement = new LevelPlacement(referenceLevel.Level.PlacementInOwner);
            // Smallest product count among new levels; if all levels exist this stays int.MaxValue
            // and no line below matches it, leaving the suspected and separable lists empty.
            var countOfProductsOfSuspectedLevels = CountProductsOfSuspectedLevels(sameLevels);
            var linesBuilder = ConstantList.CreateBuilder<SameLevelLine>(sameLevels.Count);
            var separableProductNames = new List<string>();
            var separableBuildingCaptions = new List<string>();
            var suspectedProductNames = new List<string>();
            var newLevelCount = 0;
            var differsInElevation = false;
            var differsInRotation = false;
            // Iterates in display order, so lines come out with the reference first among the
            // levels at its elevation.
            foreach (var sameLevel in OrderLines(sameLevels, referenceLevel))
            {
                var level = sameLevel.Level;
                // Rotation is judged against the reference level's placement, not against the
                // previous line.
                var differsInThisRotation = !referencePlacement.HasSameOrientation(
                    new LevelPlacement(level.PlacementInOwner));
                // Elevation is compared with the first level in tree order rather than the
                // reference; any single mismatch makes the flag stay true.
                differsInElevation |= !string.Equals(
                    sameLevel.Elevation,
                    sameLevels[0].Elevation,
                    StringComparison.Ordinal);
                differsInRotation |= differsInThisRotation;
                // The first column is the elevation, wrapped in the turned-position text when this
                // level is rotated; the second is the in-project text for an existing level,
                // otherwise its quoted product names.
                linesBuilder.Add(new SameLevelLine(
                    differsInThisRotation
                        ? Resources.Strings.SameLevelTurnedPosition(sameLevel.Elevation)
                        : sameLevel.Elevation,
                    level.IsExisting
                        ? Resources.Strings.SameLevelInProject
                        : QuotedNameList.Join(sameLevel.ProductNames)));
                if (!level.IsExisting)
                {
                    newLevelCount++;
                    // Only new levels replacing the fewest products are suspected; e.g. new levels
                    // replacing 2, 1 and 1 products give a minimum of 1, so only the last two
                    // contribute names.
                    if (sameLevel.ProductNames.Count == countOfProductsOfSuspectedLevels)
                    {
                        AddMissing(suspectedProductNames, sameLevel.ProductNames);
                        AddSeparable(level, separableProductNames, separableBuildingCaptions);
                    }
                }
            }

            var suspectedProducts = QuotedNameList.JoinAlternatives(suspectedProductNames);
            var (title, fixAdvice) = SelectTitleAndFixAdvice(
                differsInElevation,
                differsInRotation,
                suspectedProducts);
            // Linked by number means two levels share a non-blank number; linked by name means
            // some level has a blank number. Both can be true at once.
            var isLinkedByNumber = HaveLevelsWithSameNumber(levelsInTreeOrder);
            var isLinkedByName = levelsInTreeOrder.Any(level => string.IsNullOrWhiteSpace(level.Number));
            var hasExistingLevel = existingLevel != null;
            var renamingAdvice = DescribeRenaming(newLevelCount, isLinkedByNumber, isLinkedByName, hasExistingLevel);
            var advice = DescribeAdvice(
                levelsInTreeOrder,
                fixAdvice,
                separableProductNames,
                separableBuildingCaptions,
                renamingAdvice);
            var outcomeIfIgnored = DescribeOutcomeIfIgnored(levelsInTreeOrder, isLinkedByNumber, isLinkedByName, hasExistingLevel);
            return new ConstructionDiscrepancy(
                title,
                linesBuilder.MoveToConstant(),
                advice,
                outcomeIfIgnored);
        }

        /// <summary>
        /// Keeps tree order, so sameLevels[0] is always the first level of the tree.
        /// </summary>
        private static List<SameLevel> SelectSameLevels(ReadOnlyList<ProposedConstruction> levelsInTreeOrder)
        {
            var sameLevels = new List<SameLevel>(levelsInTreeOrder.Count);
            foreach (var level in levelsInTreeOrder)
            {
                var elevation = LevelElevations.Format(level.PlacementInOwner.Translation.Z);
                sameLevels.Add(new SameLevel(level, elevation, SelectProductNames(level)));
            }

            return sameLevels;
        }

        /// <summary>
        /// Returns the first existing level in tree order, or null when every level is new.
        /// </summary>
        private static SameLevel? FindExistingLevel(ReadOnlyList<SameLevel> sameLevels)
        {
            foreach (var sameLevel in sameLevels)
            {
                if (sameLevel.Level.IsExisting)
                {
                    return sameLevel;
                }
            }

            return null;
        }

        /// <summary>
        /// Moves the reference to the slot of the first level sharing its elevation and keeps every
        /// other level in its original order. With A at 0, B at 3 and C at 3 and reference C, the
        /// result is A, C, B. The reference matches its own elevation, so it is written exactly
        /// once and the count is preserved.
        /// </summary>
        private static List<SameLevel> OrderLines(ReadOnlyList<SameLevel> sameLevels, SameLevel referenceLevel)
        {
            var linesInOrder = new List<SameLevel>(sameLevels.Count);
            var wasReferencePlacementWritten = false;
            foreach (var sameLevel in sameLevels)
            {
                if (!wasReferencePlacementWritten &&
                    string.Equals(sameLevel.Elevation, referenceLevel.Elevation, StringComparison.Ordinal))
                {
                    linesInOrder.Add(referenceLevel);
                    wasReferencePlacementWritten = true;
                }

                if (!ReferenceEquals(sameLevel, referenceLevel))
                {
                    linesInOrder.Add(sameLevel);
                }
            }

            return linesInOrder;
        }

        private static int CountProductsOfSuspectedLevels(ReadOnlyList<SameLevel> sameLevels)
        {
            // Starts at int.MaxValue so that the first new level sets the minimum; existing levels
            // are ignored.
            var countOfProductsOfSuspectedLevels = int.MaxValue;
            foreach (var sameLevel in sameLevels)
            {
                if (!sameLevel.Level.IsExisting)
                {
                    countOfProductsOfSuspectedLevels = Math.Min(
                        countOfProductsOfSuspectedLevels,
                        sameLevel.ProductNames.Count);
                }
            }

            return countOfProductsOfSuspectedLevels;
        }

        /// <summary>
        /// Picks the level with the most distinct product names. On a tie it takes the candidate
        /// whose first replaced item compares earlier, so with counts 1, 2, 2 the tiebreak decides
        /// between the last two.
        /// </summary>
        private static SameLevel SelectReferenceLevel(ReadOnlyList<SameLevel> sameLevels)
        {
            var referenceLevel = sameLevels[0];
            for (var i = 1; i < sameLevels.Count; i++)
            {
                var candidate = sameLevels[i];
                var countOfProductsOfCandidate = candidate.ProductNames.Count;
                var countOfProductsOfReferenceLevel = referenceLevel.ProductNames.Count;
                if (countOfProductsOfCandidate > countOfProductsOfReferenceLevel ||
                    countOfProductsOfCandidate == countOfProductsOfReferenceLevel &&
                    HasEarlierFirstOldLevel(candidate.Level, referenceLevel.Level))
                {
                    referenceLevel = candidate;
                }
            }

            return referenceLevel;
        }

        /// <summary>
        /// Reads index 0 of both lists, so each level must replace at least one old building or
        /// level.
        /// </summary>
        private static bool HasEarlierFirstOldLevel(ProposedConstruction level, ProposedConstruction otherLevel)
        {
            var replacedBuildingOrLevel = level.ReplacedOldBuildingsOrLevelsWithCoincidingLevels[0];
            var otherReplacedBuildingOrLevel = otherLevel.ReplacedOldBuildingsOrLevelsWithCoincidingLevels[0];
            return ReplacedOldBuildingOrLevel.Compare(replacedBuildingOrLevel, otherReplacedBuildingOrLevel) < 0;
        }

        /// <summary>
        /// Deduplicates product names and keeps the order of first appearance; Contains makes this
        /// a linear scan for each item.
        /// </summary>
        private static ConstantList<string> SelectProductNames(ProposedConstruction level)
        {
            var productNames = new List<string>();
            foreach (var replacedBuildingOrLevel in level.ReplacedOldBuildingsOrLevelsWithCoincidingLevels.ToReadOnly())
            {
                if (!productNames.Contains(replacedBuildingOrLevel.ProductName))
                {
                    productNames.Add(replacedBuildingOrLevel.ProductName);
                }
            }
            return productNames.ToConstantList();
        }

        /// <summary>
        /// Appends only names not yet present, so repeated calls build a duplicate-free union in
        /// first-seen order.
        /// </summary>
        private static void AddMissing(List<string> names, ReadOnlyList<string> namesToAdd)
        {
            foreach (var nameToAdd in namesToAdd)
            {
                if (!names.Contains(nameToAdd))
                {
                    names.Add(nameToAdd);
                }
            }
        }

        /// <summary>
        /// Only old buildings that can separate and that have a construction contribute. Product
        /// names and building captions are deduplicated independently, so the two lists can differ
        /// in length.
        /// </summary>
        private static void AddSeparable(
            ProposedConstruction level,
            List<string> productNames,
            List<string> buildingCaptions)
        {
            foreach (var replacedBuildingOrLevel in level.ReplacedOldBuildingsOrLevelsWithCoincidingLevels.ToReadOnly())
            {
                var oldBuilding = replacedBuildingOrLevel.OldBuilding;
                if (oldBuilding.CanSeparate)
                {
                    var construction = oldBuilding.Construction;
                    if (construction != null)
                    {
                        var buildingCaption = ConstructionCaptions.JoinNameAndNumberWithoutBreak(
                            construction.Name,
                            construction.Number);
                        if (!productNames.Contains(replacedBuildingOrLevel.ProductName))
                        {
                            productNames.Add(replacedBuildingOrLevel.ProductName);
                        }

                        if (!buildingCaptions.Contains(buildingCaption))
                        {
                            buildingCaptions.Add(buildingCaption);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With neither flag set, the result falls back to the same texts as the elevation-only
        /// case.
        /// </summary>
        private static (string Title, string FixAdvice) SelectTitleAndFixAdvice(
            bool differsInElevation,
            bool differsInRotation,
            string suspectedProducts)
        {
            if (differsInElevation)
            {
                if (differsInRotation)
                {
                    return (
                        Resources.Strings.SameLevelAtDifferentElevationsAndRotations,
                        Resources.Strings.SameLevelFixElevationOrRotation(suspectedProducts)
                    );
                }

                return (
                    Resources.Strings.SameLevelAtDifferentElevations,
                    Resources.Strings.SameLevelFixElevation(suspectedProducts)
                );
            }

            if (differsInRotation)
            {
                return (
                    Resources.Strings.SameLevelWithDifferentRotations,
                    Resources.Strings.SameLevelFixRotation(suspectedProducts)
                );
            }

            return (
                Resources.Strings.SameLevelAtDifferentElevations,
                Resources.Strings.SameLevelFixElevation(suspectedProducts)
            );
        }

        /// <summary>
        /// Advice order is: merge (if any), fix, separation (if any), then renaming; the capacity
        /// of 4 matches that maximum.
        /// </summary>
        private static ConstantList<string> DescribeAdvice(
            ReadOnlyList<ProposedConstruction> levelsInTreeOrder,
            string fixAdvice,
            ReadOnlyList<string> separableProductNames,
            ReadOnlyList<string> separableBuildingCaptions,
            string renamingAdvice)
        {
            var adviceBuilder = ConstantList.CreateBuilder<string>(4);
            var levelsToMerge = FindLevelsToMerge(levelsInTreeOrder);
            if (levelsToMerge != null)
            {
                adviceBuilder.Add(DescribeMerge(levelsToMerge, levelsInTreeOrder.Count));
            }

            adviceBuilder.Add(fixAdvice);
            if (separableProductNames.Count > 0)
            {
                adviceBuilder.Add(DescribeSeparation(separableProductNames, separableBuildingCaptions));
            }

            adviceBuilder.Add(renamingAdvice);
            return adviceBuilder.MoveToConstant();
        }

        /// <summary>
        /// Seeds a group with the first pair in tree order (i before j) that merge rules accept,
        /// then grows it greedily; returns null when no pair can merge.
        /// </summary>
        private static List<ProposedConstruction>? FindLevelsToMerge(ReadOnlyList<ProposedConstruction> levels)
        {
            for (var i = 0; i < levels.Count; i++)
            {
                for (var j = i + 1; j < levels.Count; j++)
                {
                    var levelsToMerge = new List<ProposedConstruction> { levels[i], levels[j] };
                    if (MergeRules.CanMergeIgnoringBuildingPlacements(levelsToMerge, out _, out _))
                    {
                        AddMergeableLevels(levels, levelsToMerge);
                        return levelsToMerge;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Tries each remaining level in order and keeps it only if the enlarged group still
        /// passes, so the final group depends on tree order.
        /// </summary>
        private static void AddMergeableLevels(ReadOnlyList<ProposedConstruction> levels, List<ProposedConstruction> levelsToMerge)
        {
            foreach (var level in levels)
            {
                if (!levelsToMerge.Contains(level))
                {
                    levelsToMerge.Add(level);
                    if (!MergeRules.CanMergeIgnoringBuildingPlacements(levelsToMerge, out _, out _))
                    {
                        levelsToMerge.RemoveAt(levelsToMerge.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// When only two levels exist in total, the merge-both text is used even if the group holds
        /// both; otherwise the distinct elevations of the group are listed.
        /// </summary>
        private static string DescribeMerge(ReadOnlyList<ProposedConstruction> levelsToMerge, int levelCount)
        {
            if (levelCount == 2)
            {
                return Resources.Strings.SameLevelMergeBoth;
            }

            var elevations = new List<string>(levelsToMerge.Count);
            foreach (var level in levelsToMerge)
            {
                var elevation = LevelElevations.Format(level.PlacementInOwner.Translation.Z);
                if (!elevations.Contains(elevation))
                {
                    elevations.Add(elevation);
                }
            }

            return Resources.Strings.SameLevelMergeLevelsAtElevations(JoinElevations(elevations));
        }

        /// <summary>
        /// One elevation is returned as is; for e1, e2, e3 the result is ValuesAndLast("e1, e2",
        /// "e3"). Callers pass at least one elevation, because a merge group holds two or more
        /// levels.
        /// </summary>
        private static string JoinElevations(List<string> elevations)
        {
            if (elevations.Count == 1)
            {
                return elevations[0];
            }

            return Resources.Strings.ValuesAndLast(
                string.Join(ValueSeparator, elevations.GetRange(0, elevations.Count - 1)),
                elevations[elevations.Count - 1]);
        }

        /// <summary>
        /// Uses the singular text for one product and the alternatives text for several; buildings
        /// are always joined as alternatives.
        /// </summary>
        private static string DescribeSeparation(
            ReadOnlyList<string> productNames,
            ReadOnlyList<string> buildingCaptions)
        {
            var buildings = QuotedNameList.JoinAlternatives(buildingCaptions);
            return productNames.Count == 1
                ? Resources.Strings.SameLevelSeparateProduct(
                    Resources.Strings.QuotedName(productNames[0]),
                    buildings)
                : Resources.Strings.SameLevelSeparateAnyOfProducts(
                    QuotedNameList.JoinAlternatives(productNames),
                    buildings);
        }

        private static string DescribeRenaming(int newLevelCount, bool isLinkedByNumber, bool isLinkedByName, bool hasExistingLevel)
        {
            // Guards the same condition that Describe relies on when it computes both link flags.
            if (!(isLinkedByNumber || isLinkedByName))
            {
                throw new InvalidOperationException("Same levels are linked by a number or by a name");
            }

            // Number linking takes precedence; both links together ask for names and numbers, and
            // name linking alone asks only for a name.
            var (names, nameOfNew, namesOfNewLevels) = isLinkedByNumber
                ? isLinkedByName
                    ? (
                        Resources.Strings.SameLevelSetNamesAndNumbers,
                        Resources.Strings.SameLevelSetNameAndNumberOfNew,
                        Resources.Strings.SameLevelSetNamesAndNumbersOfNewLevels
                        )
                    : (
                        Resources.Strings.SameLevelSetNumberOfOne,
                        Resources.Strings.SameLevelSetNumberOfNew,
                        Resources.Strings.SameLevelSetNumberOfNewLevels
                        )
                : (
                    Resources.Strings.SameLevelSetNameOfOne,
                    Resources.Strings.SameLevelSetNameOfNew,
                    Resources.Strings.SameLevelSetNameOfNewLevels
                    );
            // With no existing level, the text addresses all levels; otherwise it targets only the
            // new ones, singular or plural by newLevelCount.
            if (!hasExistingLevel)
            {
                return names;
            }

            return newLevelCount == 1 ? nameOfNew : namesOfNewLevels;
        }

        /// <summary>
        /// Compares every pair by ordinal equality and skips blank numbers, so two levels with
        /// empty numbers never count as linked by number.
        /// </summary>
        private static bool HaveLevelsWithSameNumber(ReadOnlyList<ProposedConstruction> levels)
        {
            for (var i = 0; i < levels.Count; i++)
            {
                var number = levels[i].Number;
                if (!string.IsNullOrWhiteSpace(number))
                {
                    for (var j = i + 1; j < levels.Count; j++)
                    {
                        if (string.Equals(number, levels[j].Number, StringComparison.Ordinal))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private static string DescribeOutcomeIfIgnored(
            ReadOnlyList<ProposedConstruction> levels,
            bool isLinkedByNumber,
            bool isLinkedByName,
            bool hasExistingLevel)
        {
            // The first level stands in for the group; the counted-noun text carries the number of
            // levels.
            var countDescription = Resources.StringsCountedNouns.Format(levels.Count, "LevelsCounted");
            var representativeLevel = levels[0];
            var caption = ConstructionCaptions.JoinNameAndNumberWithoutBreak(
                representativeLevel.Name,
                representativeLevel.Number);
            var haveSameCaptions = HaveCaption(levels, caption);
            // Differing captions with both links give count-only text, and differing captions with
            // number linking alone quote the shared number.
            if (!haveSameCaptions && isLinkedByNumber & isLinkedByName)
            {
                return hasExistingLevel
                    ? Resources.Strings.SameLevelKeptInBuildingCount(countDescription)
                    : Resources.Strings.SameLevelKeptAsNewLevelsCount(countDescription);
            }

            if (!haveSameCaptions && isLinkedByNumber)
            {
                var quotedNumber = Resources.Strings.QuotedName(representativeLevel.Number);
                return hasExistingLevel
                    ? Resources.Strings.SameLevelKeptInBuildingWithNumber(countDescription, quotedNumber)
                    : Resources.Strings.SameLevelKeptAsNewLevelsWithNumber(countDescription, quotedNumber);
            }

            // Quotes the full caption when all captions agree; otherwise it falls back to the
            // first level's name.
            var quotedCaption = Resources.Strings.QuotedName(haveSameCaptions ? caption : representativeLevel.Name);
            return hasExistingLevel
                ? Resources.Strings.SameLevelKeptInBuilding(countDescription, quotedCaption)
                : Resources.Strings.SameLevelKeptAsNewLevels(countDescription, quotedCaption);
        }

        /// <summary>
        /// True only if every level's name-and-number caption equals the given one ordinally; the
        /// first level always matches its own caption.
        /// </summary>
        private static bool HaveCaption(ReadOnlyList<ProposedConstruction> levels, string caption)
        {
            foreach (var level in levels)
            {
                if (!string.Equals(
                    ConstructionCaptions.JoinNameAndNumberWithoutBreak(level.Name, level.Number),
                    caption,
                    StringComparison.Ordinal))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
