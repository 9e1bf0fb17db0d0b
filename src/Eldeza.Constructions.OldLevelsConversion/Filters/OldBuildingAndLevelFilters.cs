/*
 * Plans how filters on old building and level families are rewritten into a single rewriting
 * result. Plan builds a lookup tree over the family, property and referenced-object filters, then
 * hands each family filter to a Planner. The Planner either replaces a filter with its new family
 * and properties, rewrites a current-building filter in place, or lifts the building's own filters
 * into the enclosing instance filter. Fields it cannot rewrite go to the caller's
 * notRewrittenFields builder. Renumbering of lifted filters is deferred to Complete, so it must
 * run only after every family filter has been planned.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Guards;
using System.Diagnostics.CodeAnalysis;
using FamilyLocation = Eldeza.ModelsRepository.DataProvider.FamilyLocation;

namespace Eldeza.Constructions.OldLevelsConversion.Filters;

internal static class OldBuildingAndLevelFilters
{
    /// <summary>
    /// Entry point: the result holds replaced, removed and re-placed filters, and every field that
    /// could not be rewritten is appended to notRewrittenFields.
    /// </summary>
    internal static OldBuildingAndLevelFiltersRewriting Plan(
        OldBuildingAndLevelFieldReplacements fieldReplacements,
        ReadOnlyList<FamilyFilter> familyFilters,
        ReadOnlyList<PropertyFilter> propertyFilters,
        ReadOnlyList<ReferencedObjectFilter> referencedObjectFilters,
        ConstantList<OldFamilyField>.Builder notRewrittenFields)
    {
        Guard.ThrowIf.Argument.IsNull(fieldReplacements);
        // Default (uninitialized) list structs are rejected here because the tree and the loop
        // below enumerate them.
        Guard.ThrowIf.Argument.IsStructNotInitialized(familyFilters.IsValid, nameof(familyFilters));
        Guard.ThrowIf.Argument.IsStructNotInitialized(propertyFilters.IsValid, nameof(propertyFilters));
        Guard.ThrowIf.Argument.IsStructNotInitialized(referencedObjectFilters.IsValid, nameof(referencedObjectFilters));
        
        var filterTree = new OldBuildingAndLevelFilterTree(fieldReplacements, familyFilters, propertyFilters, referencedObjectFilters);
        var planner = new Planner(fieldReplacements, filterTree, notRewrittenFields);

        foreach (var familyFilter in familyFilters)
        {
            planner.PlanFamilyFilter(familyFilter);
        }

        // Complete must come after the loop: renumbering needs the full set of lifted filters for
        // each instance filter.
        return planner.Complete();
    }

    /// <summary>
    /// One family filter, its owning instance filter and its position in that instance filter's
    /// serial order.
    /// </summary>
    public readonly record struct FamilyFilter(
        FamilyId Id,
        FamilyId InstanceFilterId,
        FamilyFacadeId FacadeId,
        FilterByFamilyCondition Condition,
        FamilyLocationInHierarchy Location,
        int SerialNumberInInstanceFilter);

    /// <summary>
    /// Collects current-building filters that are lifted into their instance filter and later
    /// rewrites that instance filter's serial numbering around them.
    /// </summary>
    private sealed class LevelBuildingFiltersLifting
    {
        private readonly OldBuildingAndLevelFieldReplacements _fieldReplacements;
        private readonly OldBuildingAndLevelFilterTree _tree;

        /// <summary>
        /// Maps each lifted current-building filter to the building filters that take its place in
        /// the serial order.
        /// </summary>
        private readonly Dictionary<FamilyId, ConstantList<FamilyFilter>> _buildingFiltersByLiftedFilter = new();

        /// <summary>
        /// Instance filters whose serial order must be recomputed in
        /// RenumberWithLiftedBuildingFilters.
        /// </summary>
        private readonly HashSet<FamilyId> _instanceFiltersWithLiftedFilters = new();

        internal LevelBuildingFiltersLifting(OldBuildingAndLevelFieldReplacements fieldReplacements, OldBuildingAndLevelFilterTree tree)
        {
            Guard.ThrowIf.Argument.IsNull(fieldReplacements);
            Guard.ThrowIf.Argument.IsNull(tree);

            _fieldReplacements = fieldReplacements;
            _tree = tree;
        }

        /// <summary>
        /// Removes the current-building filter, its single building-reference property filter and
        /// the referenced object filter beneath it; the building filters stay in place and are
        /// repositioned later in Renumber.
        /// </summary>
        internal void Lift(
            FamilyFilter currentBuildingFilter,
            PropertyFilter buildingReference,
            FamilyId buildingObjectFilterId,
            ConstantList<FamilyFilter> buildingFilters,
            OldBuildingAndLevelFiltersRewriting.Builder rewriting)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(buildingFilters.IsValid, nameof(buildingFilters));
            Guard.ThrowIf.Argument.IsNull(rewriting);

            // Dictionary.Add throws if the same current-building filter is lifted twice.
            _buildingFiltersByLiftedFilter.Add(currentBuildingFilter.Id, buildingFilters);
            _instanceFiltersWithLiftedFilters.Add(currentBuildingFilter.InstanceFilterId);

            rewriting.AddRemovedFamilyFilter(currentBuildingFilter.Id);
            rewriting.AddRemovedPropertyFilter(buildingReference.Id);
            rewriting.AddRemovedReferencedObjectFilter(buildingObjectFilterId);
        }

        internal void RenumberWithLiftedBuildingFilters(OldBuildingAndLevelFiltersRewriting.Builder rewriting)
        {
            Guard.ThrowIf.Argument.IsNull(rewriting);

            foreach (var instanceFilterId in _instanceFiltersWithLiftedFilters)
            {
                Renumber(instanceFilterId, rewriting);
            }
        }

        /// <summary>
        /// Walks the instance filter's original order and assigns consecutive serial numbers,
        /// expanding each lifted filter into its building filters. Example: A(0), B(1, lifted into
        /// X and Y), C(2) gives A unchanged, X at 1, Y at 2 and C moved to 3.
        /// </summary>
        private void Renumber(FamilyId instanceFilterId, OldBuildingAndLevelFiltersRewriting.Builder rewriting)
        {
            var serialNumber = 0;
            foreach (var filter in _tree.GetFamilyFiltersInSerialOrder(instanceFilterId))
            {
                // If filter is not lifted.
                if (!_buildingFiltersByLiftedFilter.TryGetValue(filter.Id, out var liftedFilters))
                {
                    // Only filters whose number actually changes are emitted, so filters before
                    // the first lifted one produce no entries.
                    if (filter.SerialNumberInInstanceFilter != serialNumber)
                    {
                        rewriting.AddPlacedFamilyFilter(
                            new OldBuildingAndLevelFiltersRewriting.PlacedFamilyFilter(
                                filter.Id,
                                instanceFilterId,
                                filter.Location,
                                serialNumber));
                    }

                    ++serialNumber;
                    continue;
                }

                // The lifted filter itself is not placed, since Lift already recorded it as
                // removed; its building filters take its slots in order.
                foreach (var liftedFilter in liftedFilters)
                {
                    // Each lifted filter gets the location of the building field for its own
                    // family facade rather than its old location.
                    var liftedLocation = _fieldReplacements.GetBuildingFieldLocation(liftedFilter.FacadeId);
                    rewriting.AddPlacedFamilyFilter(
                        new OldBuildingAndLevelFiltersRewriting.PlacedFamilyFilter(liftedFilter.Id, instanceFilterId, liftedLocation, serialNumber));

                    ++serialNumber;
                }
            }
        }
    }

    /// <summary>
    /// Holds the per-call state of Plan: the shared rewriting builder and the lifting helper that
    /// feeds into it.
    /// </summary>
    private sealed class Planner
    {
        private readonly OldBuildingAndLevelFieldReplacements _fieldReplacements;
        private readonly OldBuildingAndLevelFilterTree _tree;
        private readonly LevelBuildingFiltersLifting _lifting;

        private readonly OldBuildingAndLevelFiltersRewriting.Builder _rewriting = new();
        private ConstantList<OldFamilyField>.Builder _notRewrittenFields;

        internal Planner(
            OldBuildingAndLevelFieldReplacements fieldReplacements,
            OldBuildingAndLevelFilterTree tree,
            ConstantList<OldFamilyField>.Builder notRewrittenFields)
        {
            Guard.ThrowIf.Argument.IsNull(fieldReplacements);
            Guard.ThrowIf.Argument.IsNull(tree);

            _fieldReplacements = fieldReplacements;
            _tree = tree;
            _lifting = new OldBuildingAndLevelFilters.LevelBuildingFiltersLifting(fieldReplacements, tree);
            _notRewrittenFields = notRewrittenFields;
        }

        /// <summary>
        /// Filters on families that are not old are left untouched; current-building filters take
        /// their own path before the general replacement.
        /// </summary>
        internal void PlanFamilyFilter(FamilyFilter familyFilter)
        {
            if (!_fieldReplacements.IsOldFamily(familyFilter.FacadeId))
            {
                return;
            }

            if (_fieldReplacements.IsCurrentBuildingFamily(familyFilter.FacadeId))
            {
                PlanCurrentBuildingFilter(familyFilter);
                return;
            }

            PlanOldFamilyFilterReplacement(familyFilter);
        }

        internal OldBuildingAndLevelFiltersRewriting Complete()
        {
            _lifting.RenumberWithLiftedBuildingFilters(_rewriting);

            return _rewriting.Build();
        }

        /// <summary>
        /// Replacement is all-or-nothing: the family filter is rewritten only if every one of its
        /// property filters has a replacement.
        /// </summary>
        private void PlanOldFamilyFilterReplacement(FamilyFilter familyFilter)
        {
            if (!_fieldReplacements.TryGetReplacingFamily(familyFilter.FacadeId, out var replacingFamilyId))
            {
                // A null property marks that the whole family has no replacement.
                _notRewrittenFields.Add(new(familyFilter.FacadeId, null));
                return;
            }

            // On failure TryReplaceAllPropertyFilters has already recorded the offending property,
            // so nothing is added to the rewriting here.
            if (!TryReplaceAllPropertyFilters(familyFilter, out var replacedPropertyFilters))
            {
                return;
            }

            _rewriting.AddReplacedFamilyFilter(
                new OldBuildingAndLevelFiltersRewriting.ReplacedFamilyFilter(
                    familyFilter.Id,
                    familyFilter.FacadeId,
                    replacingFamilyId));

            foreach (var replacedProperty in replacedPropertyFilters)
            {
                _rewriting.AddReplacedPropertyFilter(replacedProperty);
            }
        }

        /// <summary>
        /// Stops at the first property filter without a replacement, records only that property,
        /// and discards the ones collected so far.
        /// </summary>
        private bool TryReplaceAllPropertyFilters(
            FamilyFilter familyFilter,
            out ConstantList<OldBuildingAndLevelFiltersRewriting.ReplacedProperty> replacedPropertyFilters)
        {
            var propertyFilters = _tree.GetPropertyFilters(familyFilter.Id);
            var replacedProperties = ConstantList.CreateBuilder<OldBuildingAndLevelFiltersRewriting.ReplacedProperty>(propertyFilters.Count);

            foreach (var propertyFilter in propertyFilters)
            {
                if (!TryGetReplacingProperty(familyFilter.FacadeId, propertyFilter, out var replacingPropertyId))
                {
                    _notRewrittenFields.Add(new(familyFilter.FacadeId, propertyFilter.PropertyId));
                    replacedPropertyFilters = default;
                    return false;
                }

                replacedProperties.Add(new(propertyFilter.Id, replacingPropertyId));
            }

            replacedPropertyFilters = replacedProperties.MoveToConstant();
            return true;
        }

        /// <summary>
        /// Chooses between a replacing reference and a replacing value field for one property
        /// filter.
        /// </summary>
        private bool TryGetReplacingProperty(
            FamilyFacadeId oldFacadeId,
            PropertyFilter propertyFilter,
            [NotNullWhen(true)] out DataValueFieldId? fieldId)
        {
            if (!_fieldReplacements.TryGetReplacingReference(oldFacadeId, propertyFilter.PropertyId, out var replacingPropertyId))
            {
                // With no replacing reference, only a value-field replacement can apply.
                return _fieldReplacements.TryGetReplacingValueField(oldFacadeId, propertyFilter.PropertyId, out fieldId);
            }

            // A property with a replacing reference but its own value conditions cannot be
            // rewritten at all.
            if (propertyFilter.HasValueConditions)
            {
                fieldId = null;
                return false;
            }

            // The reference is kept only when a referenced object filter hangs beneath this
            // property filter; otherwise the property falls back to a value field.
            if (_tree.HasReferencedObjectFilter(propertyFilter.Id))
            {
                fieldId = replacingPropertyId;
                return true;
            }

            return _fieldReplacements.TryGetReplacingValueField(oldFacadeId, propertyFilter.PropertyId, out fieldId);
        }

        /// <summary>
        /// A current-building filter is either replaced in place by the object's current-building
        /// field or lifted into a current-level instance filter.
        /// </summary>
        private void PlanCurrentBuildingFilter(FamilyFilter currentBuildingFilter)
        {
            var propertyFilters = _tree.GetPropertyFilters(currentBuildingFilter.Id);
            if (!TryGetBuildingFilters(currentBuildingFilter, propertyFilters, out var buildingObjectFilterId, out var buildingFilters))
            {
                // The property is named only when exactly one property filter exists; otherwise
                // the whole family is recorded.
                var buildingPropertyId = propertyFilters.Count == 1 ? propertyFilters[0].PropertyId : null;
                _notRewrittenFields.Add(new(currentBuildingFilter.FacadeId, buildingPropertyId));
                return;
            }

            // It obviously cannot be replaced with AnyLevel, as it is ambiguous (its building would be replaced by "any level" and by
            // its own building).
            if (!_tree.IsCurrentLevelObjectFilter(currentBuildingFilter.InstanceFilterId))
            {
                ReplaceObjectCurrentBuilding(currentBuildingFilter, propertyFilters[0], buildingFilters);
                return;
            }

            _lifting.Lift(currentBuildingFilter, propertyFilters[0], buildingObjectFilterId, buildingFilters, _rewriting);
        }

        /// <summary>
        /// Swaps the family filter and its reference property for the object current-building
        /// replacement and moves every building filter to AnyLevel at depth 0.
        /// </summary>
        private void ReplaceObjectCurrentBuilding(
            FamilyFilter currentBuildingFilter,
            PropertyFilter buildingReference,
            ConstantList<FamilyFilter> buildingFilters)
        {
            var objectCurrentLevelReplacement = _fieldReplacements.ObjectCurrentBuildingReplacement;
            _rewriting.AddReplacedFamilyFilter(
                new OldBuildingAndLevelFiltersRewriting.ReplacedFamilyFilter(currentBuildingFilter.Id, currentBuildingFilter.FacadeId, objectCurrentLevelReplacement.FacadeId));

            _rewriting.AddReplacedPropertyFilter(
                new OldBuildingAndLevelFiltersRewriting.ReplacedProperty(buildingReference.Id, objectCurrentLevelReplacement.PropertyId));

            foreach (var filter in buildingFilters)
            {
                // Filters already at AnyLevel with depth 0 need no placement entry.
                if (new FamilyLocationInHierarchy(FamilyLocation.AnyLevel, 0).Equals(filter.Location))
                {
                    continue;
                }

                // Instance filter and serial number are kept, so only the location changes.
                _rewriting.AddPlacedFamilyFilter(
                    new OldBuildingAndLevelFiltersRewriting.PlacedFamilyFilter(
                        filter.Id,
                        filter.InstanceFilterId,
                        new FamilyLocationInHierarchy(FamilyLocation.AnyLevel, 0),
                        filter.SerialNumberInInstanceFilter));
            }
        }

        /// <summary>
        /// Succeeds only for a Contains filter searched from the object with exactly one property
        /// filter. That filter must be the current-building reference, carry no value conditions
        /// and have a referenced object filter whose family filters are all searched from the
        /// object.
        /// </summary>
        private bool TryGetBuildingFilters(
            FamilyFilter currentBuildingFilter,
            ConstantList<PropertyFilter> propertyFilters,
            out FamilyId buildingObjectFilterId,
            out ConstantList<FamilyFilter> buildingFilters)
        {
            // Out values are set up front so every false return leaves them empty.
            buildingObjectFilterId = FamilyId.Empty;
            buildingFilters = default;

            if (currentBuildingFilter.Condition != FilterByFamilyCondition.Contains ||
                !IsSearchedFromObject(currentBuildingFilter.Location) ||
                propertyFilters.Count != 1)
            {
                return false;
            }

            var propertyFilter = propertyFilters[0];
            if (propertyFilter.HasValueConditions ||
                !_fieldReplacements.IsCurrentBuildingReference(currentBuildingFilter.FacadeId, propertyFilter.PropertyId) ||
                !_tree.TryGetReferencedObjectFilter(propertyFilter.Id, out buildingObjectFilterId))
            {
                return false;
            }

            var familyFilters = _tree.GetFamilyFiltersInSerialOrder(buildingObjectFilterId);
            foreach (var filter in familyFilters)
            {
                if (!IsSearchedFromObject(filter.Location))
                {
                    return false;
                }
            }

            buildingFilters = familyFilters;
            return true;
        }

        /// <summary>
        /// Only Self and AnyLevel count as searching from the object.
        /// </summary>
        private static bool IsSearchedFromObject(FamilyLocationInHierarchy location) => location.Location is FamilyLocation.Self or FamilyLocation.AnyLevel;
    }

    /// <summary>
    /// A property filter on a family filter; HasValueConditions blocks reference-based replacement.
    /// </summary>
    public readonly record struct PropertyFilter(FamilyId Id, FamilyId FamilyFilterId, DataValueFieldId PropertyId, bool HasValueConditions);

    /// <summary>
    /// Links a referenced-object filter to the property filter it sits under.
    /// </summary>
    public readonly record struct ReferencedObjectFilter(FamilyId Id, FamilyId PropertyFilterId);
}
