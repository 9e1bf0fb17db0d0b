/*
 * Models one node of the construction tree proposed while old buildings and levels are converted:
 * either an existing construction backed by a product, or a new site, building or level. Existing
 * nodes are positioned through SetExistingPosition, new buildings through NewBuildingIn, and
 * NewSiteAround re-roots an existing tree under a new site. A new node's name, number and
 * placement are derived lazily from the old buildings or levels it replaces, through a cached
 * choice that every rename, renumbering, add or remove clears, together with the choice of any
 * coinciding levels. Placements are PlacementInTop matrices, combined with inverses to express one
 * node's frame in another's. RefreshChildren rebuilds the visible Children from existing children,
 * added buildings and levels sorted by LevelsTreeOrder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Constructions.ClientLogic.Resources;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using static Guard.ThrowIf;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

public sealed partial class ProposedConstruction {
	private readonly Optional<ProductId> _existingProduct;
	private readonly Optional<ProductInstanceId> _existingInsertion;
	private readonly string _existingName;
	private readonly string _existingNumber;
	private readonly string _defaultName;
	private readonly string? _separationReason;
	private string? _nameOverride;
	private string? _numberOverride;
	private TransformationMatrix _placementInOwner;
	private string? _nameKeptOnMerge;
	private string? _numberKeptOnMerge;
	/// <summary>
	/// Cached result of Choice; null means it is recomputed on the next read.
	/// </summary>
	private NameNumberAndOldBuildingOrLevelToTakeValuesFrom? _choice;
	/// <summary>
	/// Kept sorted by ReplacedOldBuildingOrLevel.Compare through AddReplacedOldBuildingOrLevel, so
	/// index 0 is the first in that order, which CompareLevelsInTreeOrder relies on.
	/// </summary>
	private readonly List<ReplacedOldBuildingOrLevel> _replacedOldBuildingsOrLevels = [];
	private readonly List<ProposedConstruction> _existingChildren = [];
	private readonly List<ProposedConstruction> _levels = [];
	private readonly List<ProposedConstruction> _children = [];
	private readonly List<ProposedConstruction> _addedBuildings = [];

	/// <summary>
	/// Orders levels by their placement in the owner, then existing before new, then by their first
	/// replaced old building or level.
	/// </summary>
	internal static readonly IComparer<ProposedConstruction> LevelsTreeOrder =
		Comparer<ProposedConstruction>.Create(CompareLevelsInTreeOrder);

	/// <summary>
	/// Identity by default, so a node that is still its own Top sits at that top's origin.
	/// </summary>
	internal TransformationMatrix PlacementInTop { get; private set; } = TransformationMatrix.Identity;

	ProposedConstruction(ConstructionKind kind, Optional<ProductId> existingProduct,
		string defaultName, TransformationMatrix placementInOwner, string? separationReason = null,
		Optional<ProductInstanceId> existingInsertion = default, string existingName = "",
		string existingNumber = "") {
		Kind = kind;
		_existingProduct = existingProduct;
		_existingInsertion = existingInsertion;
		_existingName = existingName;
		_existingNumber = existingNumber;
		_defaultName = defaultName;
		_placementInOwner = placementInOwner;
		_separationReason = separationReason;
		// Every node starts as the top of its own tree until NewBuildingIn, NewSiteAround or
		// SetExistingPosition moves it.
		Top = this;
	}

	public ConstructionKind Kind { get; }

	public ConversionRole Role => ConversionRoles.Of(Kind);

	public bool IsNewSite { get; private init; }

	public bool CanRename => !IsExisting;

	/// <summary>
	/// An existing node keeps its own name; a new one prefers the shared name of its coinciding
	/// levels and otherwise uses its own choice.
	/// </summary>
	public string Name => IsExisting ? _existingName : CoincidingLevels?.Name ?? Choice.Name;

	public string Number => IsExisting ? _existingNumber : CoincidingLevels?.Number ?? Choice.Number;

	public IReadOnlyList<ProposedConstruction> Children => _children;

	/// <summary>
	/// True only for an existing node that has at least one new node among its current Children.
	/// </summary>
	public bool ReceivesNewChildren =>
		IsExisting && _children.Exists(static child => !child.IsExisting);

	public IReadOnlyList<ReplacedOldBuildingOrLevel> ReplacedOldBuildingsOrLevels =>
		_replacedOldBuildingsOrLevels;

	public IReadOnlyList<ReplacedOldBuildingOrLevel>
		ReplacedOldBuildingsOrLevelsWithCoincidingLevels =>
		CoincidingLevels?.ReplacedOldBuildingsOrLevels ?? _replacedOldBuildingsOrLevels;

	public ProposedTypicalLevel? TypicalLevel { get; internal set; }

	public ExistingLevelProduct? ExistingLevelProduct { get; internal set; }

	internal CoincidingLevels? CoincidingLevels { get; set; }

	/// <summary>
	/// Returns the node itself when it has no coinciding levels.
	/// </summary>
	internal ProposedConstruction FirstOfCoincidingLevels
		=> CoincidingLevels?.Levels[0] ?? this;

	internal ProposedConstruction? Owner { get; private set; }

	internal ProposedConstruction Top { get; private set; }
	internal ProposedConstruction? Parent { get; private set; }
	internal bool IsTopOfInsertionCycle { get; private set; }
	internal bool IsOutsideProductTrees { get; private set; }

	/// <summary>
	/// A new level that takes values from an old building or level uses that old one's placement,
	/// so the stored placement passed at creation is ignored in that case.
	/// </summary>
	internal TransformationMatrix PlacementInOwner =>
		!IsExisting && Kind == ConstructionKind.Level
		&& Choice.TryGetOldBuildingOrLevelToTakeValuesFrom(out var oldBuildingOrLevel)
			? oldBuildingOrLevel.Placement
			: _placementInOwner;

	/// <summary>
	/// With coinciding levels, the placement of the old building or level the whole group takes
	/// values from wins over this level's own.
	/// </summary>
	internal TransformationMatrix PlacementInOwnerAfterConversion
		=> CoincidingLevels?.OldBuildingOrLevelToTakeValuesFrom.Placement ?? PlacementInOwner;

	internal IReadOnlyList<ProposedConstruction> OwnedLevels => _levels;

	internal IReadOnlyList<ProposedConstruction> ExistingChildren => _existingChildren;

	internal IReadOnlyList<ProposedConstruction> AddedBuildings => _addedBuildings;

	/// <summary>
	/// Among new nodes, only NewBuildingIn sets Parent, so this marks buildings added into a
	/// buildings parent.
	/// </summary>
	internal bool IsAddedBuilding => !IsExisting && Parent != null;
	internal bool IsNewLevel => Kind == ConstructionKind.Level && !IsExisting;

	internal TransformationMatrix PlacementInParent {
		get {
			Precondition.Failed(IsAddedBuilding, "The building is added to a construction that holds buildings");
			// NewBuildingIn set PlacementInTop to parent.PlacementInTop * placementInParent, so
			// multiplying by the parent's inverse recovers placementInParent.
			return Parent!.PlacementInTop.Inverse() * PlacementInTop;
		}
	}

	NameNumberAndOldBuildingOrLevelToTakeValuesFrom Choice {
		get {
			if (_choice == null) {
				// Explicit overrides come first; otherwise a name or number kept on merge is
				// looked up among the replaced old ones.
				var nameOverride = FindOverriddenOrKeptName(_replacedOldBuildingsOrLevels);
				var numberOverride = FindOverriddenOrKeptNumber(_replacedOldBuildingsOrLevels);
				_choice = NameNumberAndOldBuildingOrLevelToTakeValuesFrom.Select(_replacedOldBuildingsOrLevels,
					nameOverride, numberOverride, _defaultName);
			}
			return _choice;
		}
	}

	/// <summary>
	/// Only a level whose owner is or sits inside a building has an elevation, taken as the Z
	/// translation of its placement in the outermost such building.
	/// </summary>
	public bool TryGetElevation(out Meter elevation) {
		if (Kind == ConstructionKind.Level && Owner is { } owner
		                                   && FindOutermostBuilding(owner) is { } outermostBuilding) {
			var placement = SelectPlacementIn(outermostBuilding, owner);
			elevation = placement.Translation.Z;
			return true;
		}
		elevation = default;
		return false;
	}

	/// <summary>
	/// The start is the X and Y of the level's placement measured from its start reference;
	/// non-levels and levels without a reference report false with null reference.
	/// </summary>
	public bool TryGetPlanStart(out Meter x, out Meter y,
		[MaybeNullWhen(false)] out ProposedConstruction startReference) {
		if (Kind != ConstructionKind.Level
		    || !TryGetPlacementFromStartReference(out var placement, out startReference)) {
			x = default;
			y = default;
			startReference = null;
			return false;
		}

		var translation = placement.Translation;
		x = translation.X;
		y = translation.Y;
		return true;
	}

	public bool IsNewLevelKeepingStartOf(ReplacedOldBuildingOrLevel oldLevel) {
		Argument.IsNull(oldLevel);
		// A new level keeps an old level's start unless the discrepancy check finds the old level
		// starting elsewhere in plan.
		return IsNewLevel
		       && !ConstructionDiscrepancies.OldLevelStartsElsewhereInPlan(this, oldLevel);
	}

	/// <summary>
	/// Reports the owner of the level whose old values the coinciding group uses, when that level
	/// differs from the one replacing oldLevel, the replacing level starts at the same plan point
	/// as oldLevel, and the chosen old level starts elsewhere.
	/// </summary>
	public bool TryGetOtherInsertionGivingStart(
		ReplacedOldBuildingOrLevel oldLevel,
		[MaybeNullWhen(false)] out ProposedConstruction otherInsertion) {
		Argument.IsNull(oldLevel);
		var levelReplacingOldLevel = oldLevel.Construction;
		Precondition.Failed(levelReplacingOldLevel != null, "The old level is replaced by a level");
		otherInsertion = null;
		if (CoincidingLevels is not { } coincidingLevels) {
			return false;
		}

		var oldLevelToTakeValuesFrom = coincidingLevels.OldBuildingOrLevelToTakeValuesFrom;
		var levelWithOldValues = oldLevelToTakeValuesFrom.Construction;
		Invariant.Failed(levelWithOldValues != null,
			"An old level of coinciding levels is replaced by a level");
		if (levelWithOldValues == levelReplacingOldLevel) {
			return false;
		}

		var owner = levelWithOldValues!.Owner;
		Invariant.Failed(owner != null, "A level of coinciding levels has an owner");
		if (PlacementComparison.StartAtDifferentPointsInPlan(levelReplacingOldLevel!.PlacementInOwner,
			    oldLevel.Placement)
		    || !PlacementComparison.StartAtDifferentPointsInPlan(oldLevelToTakeValuesFrom.Placement,
			    oldLevel.Placement)) {
			return false;
		}

		otherInsertion = owner!;
		return true;
	}

	public bool TryGetAutomaticSeparationReason([MaybeNullWhen(false)] out string reason) {
		// Only separated buildings carry a reason; every other factory leaves it null.
		reason = _separationReason;
		return reason != null;
	}

	internal static ProposedConstruction NewBuilding()
		=> new ProposedConstruction(ConstructionKind.Building, Optional<ProductId>.None,
			Strings.DefaultBuildingName, TransformationMatrix.Identity);

	internal static ProposedConstruction NewSeparatedBuilding(string separationReason) {
		Argument.IsNull(separationReason);
		return new ProposedConstruction(ConstructionKind.Building, Optional<ProductId>.None,
			Strings.DefaultBuildingName, TransformationMatrix.Identity, separationReason);
	}

	/// <summary>
	/// The owner is set, but the level is not added to the owner's levels here; AddLevel does that.
	/// </summary>
	internal static ProposedConstruction NewLevel(ProposedConstruction owner,
		TransformationMatrix placementInOwner) {
		Argument.IsNull(owner);
		Argument.IsNull(placementInOwner);
		return new ProposedConstruction(ConstructionKind.Level, Optional<ProductId>.None, Strings.DefaultLevelName,
			placementInOwner) { Owner = owner };
	}

	internal static ProposedConstruction NewSite()
		=> new ProposedConstruction(ConstructionKind.Site, Optional<ProductId>.None, Strings.DefaultSiteName,
			TransformationMatrix.Identity) { IsNewSite = true };

	/// <summary>
	/// The new building shares its parent's Top and is registered in the parent's added buildings,
	/// which RefreshChildren later copies into Children.
	/// </summary>
	internal static ProposedConstruction NewBuildingIn(ProposedConstruction parent,
		TransformationMatrix placementInParent) {
		Argument.IsNull(parent);
		Argument.IsNull(placementInParent);
		Precondition.Failed(parent.Role == ConversionRole.BuildingsParent,
			"A building is added to a construction that holds buildings");
		var building = NewBuilding();
		building.Parent = parent;
		building.Top = parent.Top;
		building.PlacementInTop = parent.PlacementInTop * placementInParent;
		parent._addedBuildings.Add(building);
		return building;
	}

	/// <summary>
	/// Only an existing node that is still its own top may be wrapped; the whole existing subtree
	/// then gets the site as Top.
	/// </summary>
	internal static ProposedConstruction NewSiteAround(ProposedConstruction rootBuilding) {
		Argument.IsNull(rootBuilding);
		Precondition.Failed(rootBuilding.IsExisting && rootBuilding.Top == rootBuilding,
			"Only an existing top construction is placed into a site");
		var site = NewSite();
		site._existingChildren.Add(rootBuilding);
		rootBuilding.Parent = site;
		// Iterative walk over existing children; Parent and placements below the root are left as
		// they were.
		var toProcess = new Stack<ProposedConstruction>();
		toProcess.Push(rootBuilding);
		while (toProcess.Count > 0) {
			var construction = toProcess.Pop();
			construction.Top = site;
			foreach (var child in construction._existingChildren)
				toProcess.Push(child);
		}
		return site;
	}

	/// <summary>
	/// The default name passed here does not show, since Name returns the existing name for
	/// existing nodes.
	/// </summary>
	internal static ProposedConstruction Existing(ProductId product, ConstructionKind kind,
		Optional<ProductInstanceId> insertion, string name, string number) {
		Argument.IsStructNotInitialized(product.IsValid, nameof(product));
		Argument.IsNull(name);
		Argument.IsNull(number);
		return new ProposedConstruction(kind, product, Strings.Untitled,
			TransformationMatrix.Identity, existingInsertion: insertion,
			existingName: ObjectNames.OrUntitled(name), existingNumber: number);
	}

	/// <summary>
	/// Fails for existing nodes and when the chosen old entry is only levels without a building.
	/// </summary>
	internal bool TryGetOldBuildingOrLevelToTakeValuesFrom(
		[MaybeNullWhen(false)] out ReplacedOldBuildingOrLevel oldBuildingOrLevelToTakeValuesFrom) {
		if (IsExisting || !Choice.TryGetOldBuildingOrLevelToTakeValuesFrom(out
			    oldBuildingOrLevelToTakeValuesFrom)
		    || oldBuildingOrLevelToTakeValuesFrom.IsLevelsWithoutBuilding) {
			oldBuildingOrLevelToTakeValuesFrom = null;
			return false;
		}

		return true;
	}

	/// <summary>
	/// An explicit rename wins; otherwise a kept name is looked up in the given list, which may
	/// differ from this node's own replaced list.
	/// </summary>
	internal string? FindOverriddenOrKeptName(ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildingsOrLevels) {
		Argument.IsStructNotInitialized(oldBuildingsOrLevels.IsValid, nameof(oldBuildingsOrLevels));
		return _nameOverride ??
		       NameNumberAndOldBuildingOrLevelToTakeValuesFrom.FindKeptName(_nameKeptOnMerge,
			       oldBuildingsOrLevels);
	}

	internal string? FindOverriddenOrKeptNumber(ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildingsOrLevels) {
		Argument.IsStructNotInitialized(oldBuildingsOrLevels.IsValid, nameof(oldBuildingsOrLevels));
		return _numberOverride ??
		       NameNumberAndOldBuildingOrLevelToTakeValuesFrom.FindKeptNumber(_numberKeptOnMerge,
			       oldBuildingsOrLevels);
	}

	/// <summary>
	/// Walks up Parent links only, so a node is not its own descendant and the owner chain is not
	/// followed.
	/// </summary>
	internal bool IsDescendantOf(ProposedConstruction ancestor) {
		Argument.IsNull(ancestor);
		for (var parent = Parent; parent != null; parent = parent.Parent)
			if (parent == ancestor)
				return true;
		return false;
	}

	/// <summary>
	/// Matches this node or an ancestor by identity or same existing product; the result expresses
	/// this node's top placement in that ancestor's frame.
	/// </summary>
	bool TryGetPlacementInside(ProposedConstruction building,
		out TransformationMatrix placementInBuilding) {
		for (var ancestor = this; ancestor != null; ancestor = ancestor.Parent)
			if (ancestor.IsSameConstructionAs(building)) {
				placementInBuilding = ancestor == this
					? TransformationMatrix.Identity
					: ancestor.PlacementInTop.Inverse() * PlacementInTop;
				return true;
			}

		placementInBuilding = TransformationMatrix.Identity;
		return false;
	}

	/// <summary>
	/// A level with an owner is measured from the outermost building around the owner, or from the
	/// owner itself; otherwise the nearest ancestor that holds buildings is the reference.
	/// </summary>
	bool TryGetPlacementFromStartReference(out TransformationMatrix placement,
		[NotNullWhen(true)] out ProposedConstruction? startReference) {
		if (Owner is { } owner) {
			startReference = FindOutermostBuilding(owner) ?? owner;
			placement = SelectPlacementIn(startReference, owner);
			return true;
		}

		for (var parent = Parent; parent != null; parent = parent.Parent)
			if (parent.Role == ConversionRole.BuildingsParent) {
				startReference = parent;
				placement = parent.PlacementInTop.Inverse() * PlacementInTop;
				return true;
			}

		startReference = null;
		placement = TransformationMatrix.Identity;
		return false;
	}

	/// <summary>
	/// Composes the owner's placement in its top with this level's converted placement in the
	/// owner, then expresses the result in the reference's frame.
	/// </summary>
	TransformationMatrix SelectPlacementIn(ProposedConstruction reference, ProposedConstruction owner)
		=> reference.PlacementInTop.Inverse() * owner.PlacementInTop * PlacementInOwnerAfterConversion;

	/// <summary>
	/// Each building found while walking up overwrites the last, so the highest one wins; for an
	/// owner inside building B1 inside building B2 the result is B2, and null if there is none.
	/// </summary>
	static ProposedConstruction? FindOutermostBuilding(ProposedConstruction owner) {
		ProposedConstruction? outermostBuilding = null;
		for (var ancestor = owner; ancestor != null; ancestor = ancestor.Parent)
			if (ancestor.Role is ConversionRole.Building)
				outermostBuilding = ancestor;
		return outermostBuilding;
	}

	/// <summary>
	/// Sets the tree position of an existing node in one step; callers pass the parent, top and
	/// owner derived from the existing tree.
	/// </summary>
	internal void SetExistingPosition(ProposedConstruction? parent, ProposedConstruction top,
		TransformationMatrix placementInTop, ProposedConstruction? owner,
		TransformationMatrix placementInOwner) {
		Argument.IsNull(top);
		Argument.IsNull(placementInTop);
		Argument.IsNull(placementInOwner);
		Precondition.Failed(IsExisting, "Only an existing construction is positioned by the existing tree");
		Parent = parent;
		Top = top;
		PlacementInTop = placementInTop;
		Owner = owner;
		_placementInOwner = placementInOwner;
	}

	internal void MarkAsTopOfInsertionCycle() {
		Precondition.Failed(IsExisting, "Only an existing construction is inserted in a cycle");
		IsTopOfInsertionCycle = true;
	}

	internal void MarkAsOutsideProductTrees() {
		Precondition.Failed(IsExisting, "Only an existing construction is outside product trees");
		IsOutsideProductTrees = true;
	}

	internal void AddExistingChild(ProposedConstruction child) {
		Argument.IsNull(child);
		_existingChildren.Add(child);
	}

	internal void Rename(string name) {
		Argument.IsNull(name);
		_nameOverride = name;
		ResetChoice();
	}

	internal void SetNumber(string number) {
		Argument.IsNull(number);
		_numberOverride = number;
		ResetChoice();
	}

	/// <summary>
	/// Snapshots the currently derived name and number unless overridden, so they can be found
	/// again after the replaced list changes on a merge.
	/// </summary>
	internal void KeepNameAndNumberOnMerge() {
		if (IsExisting)
			return;
		if (_nameOverride == null)
			_nameKeptOnMerge = Name;
		if (_numberOverride == null)
			_numberKeptOnMerge = Number;
	}

	/// <summary>
	/// Insertion step of an insertion sort: starting at the end, it moves left past entries that
	/// compare greater, so equal entries keep arrival order; for keys [1, 3] adding 2 stops at
	/// index 1.
	/// </summary>
	internal void AddReplacedOldBuildingOrLevel(ReplacedOldBuildingOrLevel oldBuildingOrLevel) {
		Argument.IsNull(oldBuildingOrLevel);
		var index = _replacedOldBuildingsOrLevels.Count;
		while (index > 0
		       && ReplacedOldBuildingOrLevel.Compare(_replacedOldBuildingsOrLevels[index - 1],
			       oldBuildingOrLevel) > 0)
			index--;
		_replacedOldBuildingsOrLevels.Insert(index, oldBuildingOrLevel);
		// Back-reference used by TryGetOtherInsertionGivingStart and coinciding levels to find the
		// level replacing an old one.
		oldBuildingOrLevel.Construction = this;
		ResetChoice();
	}

	internal void RemoveReplacedOldBuildingOrLevel(ReplacedOldBuildingOrLevel oldBuildingOrLevel) {
		Argument.IsNull(oldBuildingOrLevel);
		_replacedOldBuildingsOrLevels.Remove(oldBuildingOrLevel);
		oldBuildingOrLevel.Construction = null;
		ResetChoice();
	}

	/// <summary>
	/// Moves the old level into the reference's frame when the level's owner differs from the old
	/// level's owner, before adding it.
	/// </summary>
	internal void AddReplacedOldLevel(ReplacedOldBuildingOrLevel oldLevel) {
		Argument.IsNull(oldLevel);
		if (TryGetOldLevelPlacementReference(oldLevel, out var placementReference))
			oldLevel.PlaceRelativeTo(placementReference);
		AddReplacedOldBuildingOrLevel(oldLevel);
	}

	/// <summary>
	/// Like AddReplacedOldLevel but only records the reference, keeping the old level's placement
	/// as it is.
	/// </summary>
	internal void AddReplacedOldLevelPlacedLikeLevel(ReplacedOldBuildingOrLevel oldLevel) {
		Argument.IsNull(oldLevel);
		if (TryGetOldLevelPlacementReference(oldLevel, out var placementReference))
			oldLevel.RememberPlacementReference(placementReference);
		AddReplacedOldBuildingOrLevel(oldLevel);
	}

	internal void RemoveReplacedOldLevel(ReplacedOldBuildingOrLevel oldLevel) {
		Argument.IsNull(oldLevel);
		RemoveReplacedOldBuildingOrLevel(oldLevel);
		// Once detached, the old level is placed relative to its own levels owner again.
		oldLevel.PlaceRelativeToLevelsOwner();
	}

	internal TransformationMatrix SelectPlacementInLevelsOwner(ProposedConstruction levelsOwner) {
		Argument.IsNull(levelsOwner);
		// When this node is the levels owner's top, the owner's inverse top placement maps top
		// coordinates into the owner.
		if (this == levelsOwner.Top)
			return levelsOwner.PlacementInTop.Inverse();
		Invariant.Failed(TryGetPlacementInside(levelsOwner, out var placementInLevelsOwner),
			"A level of old levels stands inside their levels owner");
		return placementInLevelsOwner;
	}

	/// <summary>
	/// Sets Owner as well, which the placement and elevation queries depend on.
	/// </summary>
	internal void AddLevel(ProposedConstruction level) {
		Argument.IsNull(level);
		_levels.Add(level);
		level.Owner = this;
	}

	internal void RemoveLevel(ProposedConstruction level) {
		Argument.IsNull(level);
		_levels.Remove(level);
	}

	/// <summary>
	/// Only a building added to this very node may be removed from its added buildings.
	/// </summary>
	internal void RemoveAddedBuilding(ProposedConstruction building) {
		Argument.IsNull(building);
		Precondition.Failed(building.IsAddedBuilding && building.Parent == this,
			"The building is added to this construction");
		_addedBuildings.Remove(building);
	}

	internal void ReplaceChildren(ReadOnlyList<ProposedConstruction> children) {
		Argument.IsStructNotInitialized(children.IsValid, nameof(children));
		_children.Clear();
		_children.AddRange(children.AsReadOnly());
	}

	/// <summary>
	/// A new level belongs to another insertion when its owner is not the given parent; an added
	/// building when its parent differs; existing nodes never do.
	/// </summary>
	public bool IsOfOtherInsertion(ProposedConstruction parent) {
		Argument.IsNull(parent);
		if (IsExisting)
			return false;
		return Kind == ConstructionKind.Level
			       ? Owner != parent
			       : IsAddedBuilding && Parent != parent;
	}

	internal bool IsSameConstructionAs(ProposedConstruction other) {
		Argument.IsNull(other);
		// Two distinct nodes count as the same construction when both have an existing product and
		// the products are equal.
		return other == this || TryGetExistingProduct(out var thisProduct)
		                     && other.TryGetExistingProduct(out var otherProduct)
		                     && thisProduct == otherProduct;
	}

	internal IReadOnlyList<ProposedConstruction> SelectCoincidingLevels()
		=> CoincidingLevels?.Levels
		   ?? (IReadOnlyList<ProposedConstruction>)[this];

	/// <summary>
	/// Applies the same typical level and product to every coinciding level, or to this one alone.
	/// </summary>
	internal void SetLevelProduct(
		ProposedTypicalLevel typicalLevel,
		ExistingLevelProduct existingLevelProduct) {
		foreach (var level in SelectCoincidingLevels()) {
			level.TypicalLevel = typicalLevel;
			level.ExistingLevelProduct = existingLevelProduct;
		}
	}

	public bool CoincidesWith(ProposedConstruction level) {
		Argument.IsNull(level);
		// Distinct levels coincide only when both share the same non-null group.
		return level == this
		       || CoincidingLevels != null && CoincidingLevels == level.CoincidingLevels;
	}

	/// <summary>
	/// Uses only this node's own added buildings and no levels from other insertions.
	/// </summary>
	internal void RefreshChildren()
		=>
			RefreshChildren(_addedBuildings, Array.Empty<ProposedConstruction>());

	/// <summary>
	/// Rebuilds Children in a fixed order: non-level existing children, then the given added
	/// buildings, then all levels sorted by LevelsTreeOrder.
	/// </summary>
	internal void RefreshChildren(
		ReadOnlyList<ProposedConstruction> addedBuildingsOfAllInsertions,
		ReadOnlyList<ProposedConstruction> levelsOfOtherInsertions) {
		Argument.IsStructNotInitialized(addedBuildingsOfAllInsertions.IsValid, nameof(addedBuildingsOfAllInsertions));
		Argument.IsStructNotInitialized(levelsOfOtherInsertions.IsValid, nameof(levelsOfOtherInsertions));
		_children.Clear();
		foreach (var child in _existingChildren)
			if (child.Kind != ConstructionKind.Level)
				_children.Add(child);
		_children.AddRange(addedBuildingsOfAllInsertions.AsReadOnly());
		// Existing levels come from the existing children and only new levels from OwnedLevels;
		// levels of other insertions join the same sort.
		var newAndOtherLevelsInTreeOrder = _existingChildren
			.Where(static child => child.Kind == ConstructionKind.Level)
			.Concat(_levels.Where(static level => !level.IsExisting))
			.Concat(levelsOfOtherInsertions.AsEnumerable())
			.OrderBy(static level => level, LevelsTreeOrder);
		_children.AddRange(newAndOtherLevelsInTreeOrder);
	}

	/// <summary>
	/// For equal placements an existing level sorts first: with level existing and otherLevel new,
	/// false.CompareTo(true) gives -1; two existing levels compare equal.
	/// </summary>
	internal static int CompareLevelsInTreeOrder(ProposedConstruction level,
		ProposedConstruction otherLevel) {
		Argument.IsNull(level);
		Argument.IsNull(otherLevel);
		var comparison = new LevelPlacement(level.PlacementInOwner).CompareTo(
			new LevelPlacement(otherLevel.PlacementInOwner));
		if (comparison != 0)
			return comparison;
		if (level.IsExisting || otherLevel.IsExisting)
			return otherLevel.IsExisting.CompareTo(level.IsExisting);
		return level._replacedOldBuildingsOrLevels.Count > 0
		       && otherLevel._replacedOldBuildingsOrLevels.Count > 0
			? ReplacedOldBuildingOrLevel.Compare(level._replacedOldBuildingsOrLevels[0],
				otherLevel._replacedOldBuildingsOrLevels[0])
			: 0;
	}

	/// <summary>
	/// A level without an owner must stand inside the old level's owner and uses its Top as
	/// reference; an owner that is the same construction as the old owner needs no reference.
	/// </summary>
	bool TryGetOldLevelPlacementReference(ReplacedOldBuildingOrLevel oldLevel,
		[NotNullWhen(true)] out ProposedConstruction? placementReference) {
		Precondition.Failed(Kind == ConstructionKind.Level,
			"Old levels are placed relative to the owner of a level");
		var oldLevelOwner = oldLevel.LevelsOwner;
		Invariant.Failed(oldLevelOwner != null,
			"An old level in a level has an owner of levels");
		if (Owner == null) {
			Invariant.Failed(IsDescendantOf(oldLevelOwner!),
				"A level outside buildings stands inside the owner of its old levels");
			placementReference = Top;
			return true;
		}

		if (Owner.IsSameConstructionAs(oldLevelOwner!)) {
			placementReference = null;
			return false;
		}

		placementReference = Owner;
		return true;
	}

	/// <summary>
	/// Also clears the coinciding group's cached choice, since it may depend on this level's
	/// replaced list or overrides.
	/// </summary>
	void ResetChoice() {
		_choice = null;
		CoincidingLevels?.ResetChoice();
	}
}
