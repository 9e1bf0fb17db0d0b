using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

/// <summary>
///     Methods that handle the matching of levels by placement when converting old buildings and levels into new nested construction proposals.
/// </summary>
internal static class LevelPlacementMatching {

    /// <summary>
    ///     Adds the specified old buildings or levels into the proposed building or inside a subordinate level,
    ///     using existing levels or creating new ones when necessary.
    /// </summary>
    /// <param name="owner">Proposed building that owns new levels necessary to accommodate all converted old levels.</param>
    /// <param name="oldLevels">List of old levels to add, in their original order.</param>
    internal static void AddOldLevelsToOwner (ProposedConstruction owner, ReadOnlyList<ReplacedOldBuildingOrLevel> oldLevels) {

        Guard.ThrowIf.Argument.IsNull(owner);
        Guard.ThrowIf.Argument.IsStructNotInitialized(oldLevels.IsValid);

        // Grouping uses exact equality of LevelPlacement keys. Placements that only coincide
        // within tolerance form separate groups and are merged later through TryAccept.
        var oldLevelsByPlacement = GroupByPlacement(oldLevels);
        var placements = new List<LevelPlacement>(oldLevelsByPlacement.Keys);
        placements.Sort();

        var existingLevels = ExistingLevelsInOwner.Of(owner);
        var newLevels = SelectPlacementsOfNewLevels(owner);
        var createdLevels = new List<LevelPlacementMatching.LevelPlacements>();
        var firstNewLevelToCheck = 0;

        foreach (var placement in placements) {

            // Placements are visited in ascending order, so once a created level's lowest
            // elevation is more than the tolerance below the current placement, later placements
            // cannot fall within the tolerance either, and the scan start can move past it for
            // good. This only stays valid while placements are sorted and levels are appended to
            // createdLevels in the order they are created.
            while (firstNewLevelToCheck < createdLevels.Count && placement.Elevation - createdLevels[firstNewLevelToCheck].LowestElevation > PlacementComparison.PositionToleranceInMeters) {
                firstNewLevelToCheck++;
            }

            var oldLevelsForPlacement = oldLevelsByPlacement[placement];
            oldLevelsForPlacement.Sort((left, right) => ReplacedOldBuildingOrLevel.Compare(left, right));

            // Existing levels take priority over new ones. When any existing level accepts the
            // placement, no new level is looked up or created for it.
            var existingLevelsAccepting = existingLevels.SelectAcceptingAll(new[] { placement });
            if (existingLevelsAccepting.Count > 0) {
                foreach (var oldLevel in oldLevelsForPlacement) {
                    // Each old level picks separately from the same candidates, so old levels in
                    // one group can end up in different existing levels when their start points
                    // differ.
                    SelectFirstInChoiceOrder(owner, existingLevelsAccepting, oldLevel.Placement).AddReplacedOldLevel(oldLevel);
                }
                continue;
            }

            // Earlier new levels of the owner are tried before levels created in this call. The
            // first level that accepts the placement may take it in as an extra distinct
            // placement, which can narrow what it accepts for later placements.
            var level = (FindAcceptingLevel(newLevels, placement, 0) ?? FindAcceptingLevel(createdLevels, placement, firstNewLevelToCheck))?.Level;
            if (level is null) {
                // The new level takes the placement of the first old level after sorting, so the
                // sort order decides which of several coinciding placements defines the level.
                level = ProposedConstruction.NewLevel(owner, oldLevelsForPlacement[0].Placement);
                owner.AddLevel(level);
                createdLevels.Add(LevelPlacements.OfNewLevel(level, placement));
            }
            foreach (var oldLevel in oldLevelsForPlacement) {
                level.AddReplacedOldLevel(oldLevel);
            }
        }
    }

    /// <summary>
    /// Looks for a level able to take every distinct placement of the old levels in the specified
    /// level. Existing levels are preferred. Otherwise the first new level of the owner that
    /// accepts them all is returned, or null when there is none.
    /// </summary>
    internal static ProposedConstruction? FindLevelAcceptingAll (ExistingLevelsInOwner existingLevels, ProposedConstruction level) {

        Guard.ThrowIf.Argument.IsNull(existingLevels);
        Guard.ThrowIf.Argument.IsNull(level);

        // If the level replaces no old levels, the list stays empty, and with no placements to
        // reject, every candidate accepts.
        var placements = new List<LevelPlacement>();
        AddDistinctPlacements(level.ReplacedOldBuildingsOrLevels.ToReadOnly(), placements);

        var existingLevelsAccepting = existingLevels.SelectAcceptingAll(placements);
        return existingLevelsAccepting.Count > 0
            ? SelectFirstInChoiceOrder(existingLevels.Owner, existingLevelsAccepting, level.PlacementInOwner)
            : FindNewLevelAcceptingAll(existingLevels.Owner, placements);
    }

    /// <summary>
    ///     Selects existing levels of an old building or level which match its placement elevation and orientation.
    /// </summary>
    /// <param name="oldLevel">Old level to select existing levels for.</param>
    /// <param name="canMoveToNewLevel">Whether the specified old level can be added to a new level without changing its elevation or orientation.</param>
    internal static List<ProposedConstruction> SelectExistingLevelsAccepting (ReplacedOldBuildingOrLevel oldLevel, out bool canMoveToNewLevel) {
        Guard.ThrowIf.Argument.IsNull(oldLevel);

        // When an old level has no placement in a levels owner, it reports no candidates and
        // cannot be moved.
        if (!oldLevel.TryGetPlacementInLevelsOwner(out var levelsOwner, out var placementInOwner)) {
            canMoveToNewLevel = false;
            return new List<ProposedConstruction>();
        }

        var existingLevelsInOwner = ExistingLevelsInOwner.Of(levelsOwner);
        var existingLevelsAtElevation = existingLevelsInOwner.SelectAcceptingAll(new[] { new LevelPlacement(placementInOwner) });
        canMoveToNewLevel = CanMoveToNewLevel(levelsOwner, placementInOwner, existingLevelsAtElevation);

        // Candidates that start at the same plan point as the old level come first. After them
        // come the others, still in choice order.
        return OrderByStart(levelsOwner, existingLevelsAtElevation, placementInOwner);
    }

    /// <summary>
    ///     Checks whether elements at the specified placement can be added to a new level without changing their elevation or orientation,
    ///     among the existing levels of a building or level.
    /// </summary>
    /// <param name="levelsOwner">Building or level owning levels to change.</param>
    /// <param name="placementInOwner">Levels of elements with this placement.</param>
    internal static bool CanMoveToNewLevel (ProposedConstruction levelsOwner, TransformationMatrix placementInOwner) {
        Guard.ThrowIf.Argument.IsNull(levelsOwner);
        Guard.ThrowIf.Argument.IsNull(placementInOwner);

        var levelsInOwner = ExistingLevelsInOwner.Of(levelsOwner);
        var existingLevelsAtElevation = levelsInOwner.SelectAcceptingAll(new[] { new LevelPlacement(placementInOwner) });

        return CanMoveToNewLevel(levelsOwner, placementInOwner, existingLevelsAtElevation);
    }

    /// <summary>
    ///     Searches a level in a building or level owning levels that has the specified placement in its owner.
    /// </summary>
    /// <param name="levelsOwner">Building or level searched for the specified placement.</param>
    internal static ProposedConstruction? FindNewLevelAt (ProposedConstruction levelsOwner, TransformationMatrix placementInOwner) {
        Guard.ThrowIf.Argument.IsNull(levelsOwner);
        Guard.ThrowIf.Argument.IsNull(placementInOwner);

        foreach (var level in levelsOwner.OwnedLevels.ToReadOnly()) {
            if (!level.IsExisting && PlacementComparison.Coincide(level.PlacementInOwner, placementInOwner)) {
                return level;
            }
        }
        return null;
    }

    /// <summary>
    ///     Selects the existing levels that accept all the specified old levels without changing the placement of the specified level,
    ///     in case more than one level is possible.
    /// </summary>
    /// <param name="level">Level which can be moved to the selected existing levels.</param>
    /// <param name="oldLevelsWithOtherLevels">List where old buildings or levels will be added when they could be placed into multiple levels.</param>
    /// <returns>
    ///     Distinct selected levels, if there are at least two options for the specified level, considering all its old buildings or levels.
    ///     This list will be empty when the list does not have levels to choose between.
    /// </returns>
    internal static List<ProposedConstruction> SelectOtherExistingLevelsAccepting (ProposedConstruction level, List<ReplacedOldBuildingOrLevel> oldLevelsWithOtherLevels) {
        Guard.ThrowIf.Argument.IsNull(level);
        Guard.ThrowIf.Argument.IsNull(oldLevelsWithOtherLevels);

        var otherLevels = new List<ProposedConstruction>();
        // Caches candidates per owner and placement, so old levels that share them run one search.
        var existingLevelsByPlacement = new Dictionary<(ProposedConstruction, LevelPlacement), List<ProposedConstruction>>();

        foreach (var oldLevel in level.ReplacedOldBuildingsOrLevelsWithCoincidingLevels.ToReadOnly()) {
            if (!oldLevel.TryGetPlacementInLevelsOwner(out var levelsOwner, out var placementInOwner)) {
                continue;
            }
            var existingLevels = SelectExistingLevelsAccepting(existingLevelsByPlacement, levelsOwner, placementInOwner);
            // A single candidate offers nothing to choose between, so only old levels with two or
            // more candidates are reported.
            if (existingLevels.Count < 2) {
                continue;
            }
            oldLevelsWithOtherLevels.Add(oldLevel);
            foreach (var existingLevel in existingLevels) {
                // The level that currently holds the old level is left out, and duplicates are
                // skipped so each level appears only once.
                if (!ReferenceEquals(existingLevel, oldLevel.Construction) && !otherLevels.Contains(existingLevel)) {
                    otherLevels.Add(existingLevel);
                }
            }
        }
        return otherLevels;
    }

    /// <summary>
    /// Returns true as soon as one old level has existing levels at its elevation and orientation,
    /// none of which starts at its plan point. Old levels without a placement in a levels owner are
    /// skipped.
    /// </summary>
    internal static bool CanAnyMoveToNewLevel (ReadOnlyList<ReplacedOldBuildingOrLevel> oldLevels) {
        Guard.ThrowIf.Argument.IsStructNotInitialized(oldLevels.IsValid);

        var existingLevelsByPlacement = new Dictionary<(ProposedConstruction, LevelPlacement), List<ProposedConstruction>>();

        foreach (var oldLevel in oldLevels) {
            if (!oldLevel.TryGetPlacementInLevelsOwner(out var levelsOwner, out var placementInOwner)) {
                continue;
            }

            var existingLevels = SelectExistingLevelsAccepting(existingLevelsByPlacement, levelsOwner, placementInOwner);
            if (CanMoveToNewLevel(levelsOwner, placementInOwner, existingLevels)) {
                return true;
            }
        }
        return false;
    }

    internal static bool HaveSameElevationAndOrientation (ProposedConstruction level, ProposedConstruction otherLevel) {

        Guard.ThrowIf.Argument.IsNull(level);
        Guard.ThrowIf.Argument.IsNull(otherLevel);

        var placements = new List<LevelPlacement>();
        // An existing level, or a new level with no old levels, is represented by its own
        // placement. Otherwise every distinct old level placement has to fit.
        if (otherLevel.IsExisting || otherLevel.ReplacedOldBuildingsOrLevels.Count == 0) {
            placements.Add(new LevelPlacement(otherLevel.PlacementInOwner));
        }
        else {
            AddDistinctPlacements(otherLevel.ReplacedOldBuildingsOrLevels.ToReadOnly(), placements);
        }
        var levelPlacements = LevelPlacements.Of(level);

        return levelPlacements.AcceptsAll(placements);
    }

    /// <summary>
    ///     Adds the placement of each specified old building or level into the specified collection of elevations and orientations,
    ///     when an identical placement was not added before.
    /// </summary>
    /// <param name="oldLevels">Old levels whose placements are added to the collection of elevations and orientations when needed.</param>
    /// <param name="placements">Collection of elevations and orientations.</param>
    internal static void AddDistinctPlacements (ReadOnlyList<ReplacedOldBuildingOrLevel> oldLevels, List<LevelPlacement> placements) {
        Guard.ThrowIf.Argument.IsStructNotInitialized(oldLevels.IsValid);
        Guard.ThrowIf.Argument.IsNull(placements);

        foreach (var oldLevel in oldLevels) {
            var placement = new LevelPlacement(oldLevel.Placement);
            // Exact comparison is used here, so placements that only coincide within tolerance are
            // still kept as separate entries.
            if (!ContainsExactly(placements, placement)) {
                placements.Add(placement);
            }
        }
    }

    /// <summary>
    ///     Checks whether the specified array of levels and orientations has a placement that coincides exactly with the specified placement.
    /// </summary>
    /// <param name="placements">Array of levels and orientations to search for coinciding elements.</param>
    /// <param name="placement">Search an elevation/orientation pair that coincides exactly with this placement.</param>
    /// <returns>Whether an element that compares equal to the specified placement has been found.</returns>
    private static bool ContainsExactly (ReadOnlyList<LevelPlacement> placements, LevelPlacement placement) {

        using var elements = placements.GetEnumerator();
        while (elements.MoveNext()) {
            // CompareTo equal to zero means exact equality, which is stricter than Coincides.
            if (elements.Current.CompareTo(placement) == 0) {
                return true;
            }
        }
        return false;
    }

    private static Dictionary<LevelPlacement, List<ReplacedOldBuildingOrLevel>> GroupByPlacement (ReadOnlyList<ReplacedOldBuildingOrLevel> oldLevels) {

        var oldLevelsByPlacement = new Dictionary<LevelPlacement, List<ReplacedOldBuildingOrLevel>>();
        foreach (var oldLevel in oldLevels) {
            var placement = new LevelPlacement(oldLevel.Placement);
            if (!oldLevelsByPlacement.TryGetValue(placement, out var levels)) {
                levels = new List<ReplacedOldBuildingOrLevel>();
                oldLevelsByPlacement.Add(placement, levels);
            }
            levels.Add(oldLevel);
        }
        return oldLevelsByPlacement;
    }

    /// <summary>
    ///     Selects the elevations and orientations of new levels of the specified building or subordinate level,
    ///     in the order they appear.
    /// </summary>
    /// <param name="owner">Owner whose new levels and orientations will be selected.</param>
    private static List<LevelPlacements> SelectPlacementsOfNewLevels (ProposedConstruction owner) {

        var placements = new List<LevelPlacements>();
        foreach (var level in owner.OwnedLevels.ToReadOnly()) {
            if (!level.IsExisting) {
                placements.Add(LevelPlacements.Of(level));
            }
        }
        return placements;
    }

    /// <summary>
    ///     Searches a new level of the specified building or subordinate level that accepts all the specified elevations and orientations.
    /// </summary>
    /// <param name="owner">Start searching new levels at this building or level.</param>
    /// <param name="placements">Elevations and orientations accepted by new levels searched.</param>
    private static ProposedConstruction? FindNewLevelAcceptingAll (ProposedConstruction owner, ReadOnlyList<LevelPlacement> placements) {

        foreach (var level in owner.OwnedLevels.ToReadOnly()) {
            if (!level.IsExisting && LevelPlacements.Of(level).AcceptsAll(placements)) {
                return level;
            }
        }
        return null;
    }


    /// <summary>
    ///     Selects the elevation and orientation of each existing level nested inside the specified building or level,
    ///     but not owned by it directly.
    /// </summary>
    /// <param name="owner">Levels are selected from nested proposed constructions inside this building or level.</param>
    private static List<LevelPlacements> SelectPlacementsOfNestedLevels (ProposedConstruction owner) {

        var placements = new List<LevelPlacements>();

        // The inverse of the owner's placement in the top construction turns nested placements
        // into the owner's frame. Example: an owner at 3 m and a nested level at 7 m in the top
        // construction gives 4 m in the owner.
        var ownerFramePlacement = owner.PlacementInTop.Inverse();

        // Depth-first walk over existing descendants. Levels owned directly are skipped here
        // because ExistingLevelsInOwner.Of collects them apart, but their children are still
        // visited.
        var levelsToVisit = new Stack<ProposedConstruction>(owner.ExistingChildren);

        while (levelsToVisit.TryPop(out var level)) {

            if (level.Kind == Eldeza.ModelsRepository.BasicData.Constructions.ConstructionKind.Level
                && !ReferenceEquals(level.Owner, owner)) {
                var placementInTop = ownerFramePlacement * level.PlacementInTop;
                placements.Add(LevelPlacements.OfExistingLevelInside(level, placementInTop));
            }

            foreach (var child in level.ExistingChildren.ToReadOnly()) {
                levelsToVisit.Push(child);
            }
        }

        return placements;
    }

    private static List<ProposedConstruction> SelectExistingLevelsAccepting (Dictionary<(ProposedConstruction, LevelPlacement), List<ProposedConstruction>> existingLevelsByPlacement, ProposedConstruction levelsOwner, TransformationMatrix placementInOwner) {

        var placement = new LevelPlacement(placementInOwner);
        if (!existingLevelsByPlacement.TryGetValue((levelsOwner, placement), out var existingLevels)) {
            existingLevels = ExistingLevelsInOwner.Of(levelsOwner).SelectAcceptingAll(new[] { placement });
            existingLevelsByPlacement.Add((levelsOwner, placement), existingLevels);
        }
        return existingLevels;
    }

    private static bool CanMoveToNewLevel (ProposedConstruction levelsOwner, TransformationMatrix placementInOwner, ReadOnlyList<ProposedConstruction> existingLevelsAtElevation) {

        // With no existing level at this elevation and orientation, the result is false rather
        // than true.
        if (existingLevelsAtElevation.Count == 0) {
            return false;
        }

        var ownerFramePlacement = levelsOwner.PlacementInTop.Inverse();
        foreach (var level in existingLevelsAtElevation) {
            // When an existing level at the same elevation and orientation already starts at this
            // point, there is no reason to create a new level.
            if (StartsAt(ownerFramePlacement, level, placementInOwner)) {
                return false;
            }
        }
        return true;
    }

    private static List<ProposedConstruction> OrderByStart (ProposedConstruction levelsOwner, ReadOnlyList<ProposedConstruction> levelsInChoiceOrder, TransformationMatrix placementInOwner) {

        var ownerFramePlacement = levelsOwner.PlacementInTop.Inverse();

        var withSameStart = new List<ProposedConstruction>(levelsInChoiceOrder.Count);
        var others = new List<ProposedConstruction>();

        foreach (var level in levelsInChoiceOrder) {
            if (StartsAt(ownerFramePlacement, level, placementInOwner)) {
                withSameStart.Add(level);
            }
            else {
                others.Add(level);
            }
        }

        withSameStart.AddRange(others);
        return withSameStart;
    }

    private static ProposedConstruction SelectFirstInChoiceOrder (ProposedConstruction levelsOwner, ReadOnlyList<ProposedConstruction> levelsInChoiceOrder, TransformationMatrix placementInOwner) {
        var ownerFramePlacement = levelsOwner.PlacementInTop.Inverse();
        foreach (var level in levelsInChoiceOrder) {
            if (StartsAt(ownerFramePlacement, level, placementInOwner)) {
                return level;
            }
        }
        // When none starts at the same point, return the first in choice order.
        return levelsInChoiceOrder[0];
    }

    private static bool StartsAt (TransformationMatrix ownerFramePlacement, ProposedConstruction existingLevel, TransformationMatrix placementInOwner) => !PlacementComparison.StartAtDifferentPointsInPlan(ownerFramePlacement * existingLevel.PlacementInTop, placementInOwner);

    /// <summary>
    ///     Selects the first level in the specified array that accepts the specified placement.
    /// </summary>
    /// <param name="levels">Array of levels to search for elevations and orientations that match the specified placement.</param>
    /// <param name="placement">Search a level with an elevation and orientation that coincide with this placement.</param>
    /// <param name="firstPosition">First position to check.</param>
    /// <returns>The level with the coinciding elevation and orientation, or <see langword="null"/> when none is found.</returns>
    private static LevelPlacements? FindAcceptingLevel (ReadOnlyList<LevelPlacements> levels, LevelPlacement placement, int firstPosition) {

        for (int position = firstPosition; position < levels.Count; position++) {
            if (levels[position].TryAccept(placement)) {
                return levels[position];
            }
        }
        return null;
    }

    /// <summary>
    /// A snapshot of the owner's existing levels, both owned directly and nested, taken when Of is
    /// called. Later changes to the owner are not seen.
    /// </summary>
    internal sealed class ExistingLevelsInOwner {

        private readonly List<LevelPlacements> _ownLevels;
        private readonly List<LevelPlacements> _nestedLevels;

        private ExistingLevelsInOwner (ProposedConstruction owner, List<LevelPlacements> ownLevels, List<LevelPlacements> nestedLevels) {
            Owner = owner;
            _ownLevels = ownLevels;
            _nestedLevels = nestedLevels;
        }

        internal ProposedConstruction Owner { get; }

        internal static ExistingLevelsInOwner Of (ProposedConstruction owner) {
            Guard.ThrowIf.Argument.IsNull(owner);

            var ownLevels = new List<LevelPlacements>();
            foreach (var level in owner.OwnedLevels.ToReadOnly()) {
                if (level.IsExisting) {
                    ownLevels.Add(LevelPlacements.Of(level));
                }
            }
            var nestedLevels = SelectPlacementsOfNestedLevels(owner);

            return new ExistingLevelsInOwner(owner, ownLevels, nestedLevels);
        }

        internal List<ProposedConstruction> SelectAcceptingAll (ReadOnlyList<LevelPlacement> placements) {

            Guard.ThrowIf.Argument.IsStructNotInitialized(placements.IsValid);

            var levels = SelectAcceptingAll(_ownLevels, placements);
            // Levels owned directly always come before nested levels, each part in its own choice
            // order, so directly owned levels are preferred whenever both accept.
            levels.AddRange(SelectAcceptingAll(_nestedLevels, placements));

            return levels;
        }

        private static List<ProposedConstruction> SelectAcceptingAll (ReadOnlyList<LevelPlacements> levels, ReadOnlyList<LevelPlacement> placements) {

            var withMatchingPlacements = new List<ProposedConstruction>();
            foreach (var level in levels) {
                if (level.AcceptsAll(placements)) {
                    withMatchingPlacements.Add(level.Level);
                }
            }

            // Gives a deterministic choice order: full name, then parent name, then object id,
            // then placement.
            withMatchingPlacements.Sort(CompareInChoiceOrder);

            return withMatchingPlacements;
        }

        private static int CompareInChoiceOrder (ProposedConstruction level, ProposedConstruction otherLevel) {

            var fullName = ConstructionCaptions.JoinNameAndNumber(level.Name, level.Number);
            var otherFullName = ConstructionCaptions.JoinNameAndNumber(otherLevel.Name, otherLevel.Number);
            var byName = Eldeza.ModelsRepository.BasicData.DisplayNameComparer.Instance.Compare(fullName, otherFullName);
            if (byName != 0) {
                return byName;
            }

            var parentName = ConstructionCaptions.JoinParentNameAndNumber(level);
            var otherParentName = ConstructionCaptions.JoinParentNameAndNumber(otherLevel);
            var byParentName = Eldeza.ModelsRepository.BasicData.DisplayNameComparer.Instance.Compare(parentName, otherParentName);
            if (byParentName != 0) {
                return byParentName;
            }

            // The return values are ignored, so a level without an existing insertion compares
            // using whatever TryGetExistingInsertion put out.
            level.TryGetExistingInsertion(out var existingInsertion);
            otherLevel.TryGetExistingInsertion(out var otherExistingInsertion);

            var byObjectId = existingInsertion.DataObjectId.Id.CompareTo(otherExistingInsertion.DataObjectId.Id);
            return byObjectId != 0 ? byObjectId : PlacementComparison.Compare(level.PlacementInTop, otherLevel.PlacementInTop);
        }
    }

    /// <summary>
    /// The set of placements a level can take. A fixed level keeps its single placement. A level
    /// that is not fixed grows as it accepts placements that coincide within tolerance but differ
    /// exactly.
    /// </summary>
    internal sealed class LevelPlacements {

        private readonly List<LevelPlacement> _distinctPlacements;
        private readonly bool _isFixed;

        private LevelPlacements (ProposedConstruction level, List<LevelPlacement> distinctPlacements, bool isFixed) {
            Level = level;
            _distinctPlacements = distinctPlacements;
            _isFixed = isFixed;
        }

        internal ProposedConstruction Level { get; }

        internal double LowestElevation {
            get {
                // Reads the first element without a check, so there must be at least one
                // placement. Every factory method provides one.
                var lowerElevation = _distinctPlacements[0].Elevation;
                foreach (var placement in _distinctPlacements) {
                    if (placement.Elevation < lowerElevation) {
                        lowerElevation = placement.Elevation;
                    }
                }
                return lowerElevation;
            }
        }

        internal static LevelPlacements Of (ProposedConstruction level) {
            Guard.ThrowIf.Argument.IsNull(level);

            // Existing levels, and new levels with no old levels, are pinned to their own
            // placement.
            if (level.IsExisting || level.ReplacedOldBuildingsOrLevels.Count == 0) {
                var fixedPlacements = new List<LevelPlacement> { new(level.PlacementInOwner) };
                return new LevelPlacements(level, fixedPlacements, true);
            }

            var placements = new List<LevelPlacement>();
            AddDistinctPlacements(level.ReplacedOldBuildingsOrLevels.ToReadOnly(), placements);

            return new LevelPlacements(level, placements, false);
        }

        internal static LevelPlacements OfNewLevel (ProposedConstruction level, LevelPlacement firstPlacement) {

            Guard.ThrowIf.Argument.IsNull(level);

            return new LevelPlacements(level, new List<LevelPlacement> { firstPlacement }, false);
        }

        internal static LevelPlacements OfExistingLevelInside (ProposedConstruction level, TransformationMatrix placementInBuilding) {

            Guard.ThrowIf.Argument.IsNull(level);
            Guard.ThrowIf.Argument.IsNull(placementInBuilding);

            return new LevelPlacements(level, new List<LevelPlacement> { new(placementInBuilding) }, true);
        }

        /// <summary>
        /// Every requested placement must coincide with every distinct placement already held, not
        /// just one of them, so adding placements can only narrow what is accepted. An empty
        /// request is always accepted.
        /// </summary>
        internal bool AcceptsAll (ReadOnlyList<LevelPlacement> placements) {

            Guard.ThrowIf.Argument.IsStructNotInitialized(placements.IsValid);

            using var elements = placements.GetEnumerator();
            while (elements.MoveNext()) {
                var placement = elements.Current;
                foreach (var distinctPlacement in _distinctPlacements) {
                    if (!distinctPlacement.Coincides(placement)) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Unlike AcceptsAll, this can change the state: a level that is not fixed records a new
        /// placement that coincides but is not identical. Later checks then have to coincide with
        /// it too.
        /// </summary>
        internal bool TryAccept (LevelPlacement placement) {
            var foundIdentical = false;
            foreach (var level in _distinctPlacements) {
                if (!level.Coincides(placement)) {
                    return false;
                }
                foundIdentical |= level.CompareTo(placement) == 0;
            }
            // Fixed levels accept within tolerance but never widen their set of placements.
            if (!foundIdentical && !_isFixed) {
                _distinctPlacements.Add(placement);
            }
            return true;
        }

        internal bool TryAcceptAll (ReadOnlyList<LevelPlacement> placements) {

            Guard.ThrowIf.Argument.IsStructNotInitialized(placements.IsValid);

            // Nothing is added unless every placement is accepted, so a rejection leaves the set
            // unchanged.
            if (!AcceptsAll(placements)) {
                return false;
            }
            if (!_isFixed) {
                foreach (var placement in placements) {
                    if (!ContainsExactly(_distinctPlacements, placement)) {
                        _distinctPlacements.Add(placement);
                    }
                }
            }
            return true;
        }
    }
}
