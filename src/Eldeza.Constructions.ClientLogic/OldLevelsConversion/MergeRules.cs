/*
 * Decides whether a set of proposed constructions can be merged into one, and which of them
 * becomes the merge target. CanMergeIgnoringBuildingPlacements applies the checks in a fixed order
 * and stops at the first one that fails, setting a localized reason. The order is: same role and
 * owner, no mix of added and existing buildings, added buildings sharing a parent and placement,
 * at most one existing construction, and for levels, matching elevation and orientation.
 * SelectTarget prefers an existing construction. AllPairs is the shared helper that compares every
 * reference placement with every placement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.ClientLogic.Resources;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion
{
	/// <summary>
	/// Verifies validity of merging conditions.
	/// </summary>
	internal static class MergeRules
	{
		/// <summary>
		/// Verifies validity of merging conditions with all checks related to building placements excluded.
		/// </summary>
		/// <param name="distinctConstructions">
		/// The distinct buildings or levels to merge.
		/// </param>
		/// <param name="target">The construction to merge into.</param>
		/// <param name="reason">
		/// Reason why <paramref name="target"/> could not be determined.
		/// </param>
		/// <returns>
		/// <c>true</c> if merge conditions are met.<br/>
		/// <c>false</c> if they are not, in which case <paramref name="reason"/>
		/// is specified.
		/// </returns>
		internal static bool CanMergeIgnoringBuildingPlacements(
			ReadOnlyList<ProposedConstruction> distinctConstructions,
			[NotNullWhen(true)] out ProposedConstruction target, [MaybeNullWhen(true)] out string reason)
		{
			
			Guard.ThrowIf.Argument.IsStructNotInitialized(distinctConstructions.IsValid, nameof(distinctConstructions));

			// Set up front so that every false return leaves target null.
			target = null;

			// Fewer than two constructions also fail here and get this same reason.
			if (!MergeRules.AreBuildingsOrLevelsOfOneOwner(distinctConstructions))
			{
				reason = Strings.SelectBuildingsOrLevelsOfOneBuilding;

				return false;
			}

			bool addedBuilding = false;
			int existingConstructionCount = 0;

			foreach (ProposedConstruction construction in distinctConstructions)
			{
				// Compound OR records whether any construction at all is an added building.
				addedBuilding |= construction.IsAddedBuilding;

				if (construction.IsExisting)
					++existingConstructionCount;
			}

			if (addedBuilding)
			{
				// A single existing construction mixed with any added building is enough to reject
				// the merge.
				if (existingConstructionCount > 0)
				{
					reason = Strings.ExistingBuildingIsNotMergedWithAddedBuilding;

					return false;
				}

				if (!MergeRules.AreAddedBuildingsAtOnePlace(distinctConstructions))
				{
					reason = Strings.BuildingsInParentConstructionAreNotMerged;

					return false;
				}
			}

			// When added buildings are present the count is already zero here, so this only limits
			// merges of non-added constructions.
			if (existingConstructionCount > 1)
			{
				reason = Strings.ExistingConstructionsAreNotMerged;

				return false;
			}

			// For example, with new A, existing B and new C, the target is B.
			ProposedConstruction mergeTarget = MergeRules.SelectTarget(distinctConstructions);

			// The role check above allows only Level or Building roles, so MergesLevels does not
			// throw here. Only level targets get the elevation and orientation checks.
			if (MergesLevels(mergeTarget) && !CanMergeLevels(
				mergeTarget, distinctConstructions, out reason))
			{
				return false;
			}

			target = mergeTarget;
			reason = null;

			return true;
		}

		internal static ProposedConstruction SelectTarget(ReadOnlyList<ProposedConstruction> constructions)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(constructions.IsValid, nameof(constructions));
			Guard.ThrowIf.Precondition.Failed(constructions.Count > 0, "Constructions to merge are selected");

			// The first existing construction in list order wins; if none exists, the first
			// element is used.
			foreach (ProposedConstruction construction in constructions)
			{
				if (construction.IsExisting)
					return construction;
			}

			return constructions[0];
		}

		internal static bool MergesLevels(ProposedConstruction target)
		{
			Guard.ThrowIf.Argument.IsNull(target, nameof(target));

			ConversionRole targetRole = target.Role;

			switch (targetRole)
			{
				case ConversionRole.Level:
					return true;
				case ConversionRole.Building:
					return false;
				case ConversionRole.BuildingsParent:
					throw new InvalidOperationException(
						$"Constructions that hold buildings are not merged");
				default:
					throw new InvalidEnumArgumentException(
						nameof(targetRole), (int)targetRole, typeof(ConversionRole));
			}
		}

		/// <summary>
		/// The result is true only for two or more constructions that all share the first one's
		/// role, which must be Level or Building. A Level first needs a non-null owner, and each
		/// Property-kind construction must have the same owner as the first.
		/// </summary>
		private static bool AreBuildingsOrLevelsOfOneOwner(ReadOnlyList<ProposedConstruction> constructions)
		{
			// There is a need to merge several constructions which have single owner.

			if (constructions.Count < 2)
				return false;

			ProposedConstruction firstConstruction = constructions[0];
			ConversionRole firstRole = firstConstruction.Role;

			switch (firstRole)
			{
				case ConversionRole.Level:

					if (firstConstruction.Owner == null)
						return false;

					// Falls through into the Building loop once the level owner has been checked.
					goto case ConversionRole.Building;

				case ConversionRole.BuildingsParent:
					return false;
				case ConversionRole.Building:

					foreach (ProposedConstruction construction in constructions)
					{
						ConversionRole role = construction.Role;

						if (
							role != firstRole ||
							(construction.Kind == ConstructionKind.Property &&
							 !AreOwnersOfOneProduct(construction.Owner, firstConstruction.Owner)))
						{
							return false;
						}
					}

					return true;
				default:
					throw new InvalidEnumArgumentException(
						nameof(firstRole), (int)firstRole, typeof(ConversionRole));
			}
		}

		/// <summary>
		/// Two nulls count as the same owner, one null does not, and otherwise IsSameConstructionAs
		/// decides.
		/// </summary>
		private static bool AreOwnersOfOneProduct(ProposedConstruction owner, ProposedConstruction otherOwner)
		{
			if (ReferenceEquals(owner, otherOwner))
				return true;

			if (owner == null || otherOwner == null)
				return false;

			return owner.IsSameConstructionAs(otherOwner);
		}

		private static bool AreAddedBuildingsAtOnePlace(ReadOnlyList<ProposedConstruction> buildings)
		{
			// The first building's parent is the reference; the caller has already ensured at
			// least two elements.
			ProposedConstruction parent = buildings[0].Parent;
			List<TransformationMatrix> placements = new(buildings.Count);

			foreach (ProposedConstruction building in buildings)
			{
				if (!building.IsAddedBuilding || !AreOwnersOfOneProduct(building.Parent, parent))
					return false;

				placements.Add(building.PlacementInParent);
			}

			// Passing the same list twice compares every placement with every other one, including
			// itself.
			return AllPairs(placements.ToReadOnly(), placements.ToReadOnly(),
				(referencePlacement, placement) => PlacementComparison.Coincide(referencePlacement, placement));
		}

		private static bool CanMergeLevels(
			ProposedConstruction target, ReadOnlyList<ProposedConstruction> levels,
			[MaybeNullWhen(true)] out string reason)
		{
			// Placements are gathered only from the replaced old buildings of non-existing levels,
			// with duplicates skipped by AddDistinctPlacements.
			List<LevelPlacement> placements = new();

			foreach (ProposedConstruction level in levels)
			{
				if (!level.IsExisting)
					LevelPlacementMatching.AddDistinctPlacements(level.ReplacedOldBuildingsOrLevels.ToReadOnly(), placements);
			}

			List<LevelPlacement> referencePlacements;

			// An existing target's own placement is the only reference. Otherwise the gathered
			// placements are compared among themselves.
			if (target.IsExisting)
			{
				referencePlacements = new();
				referencePlacements.Add(new(target.PlacementInOwner));
			}
			else
			{
				referencePlacements = placements;
			}

			// Elevation is checked before orientation, so when both differ the elevation reason is
			// reported.
			if (!AllPairs(referencePlacements.ToReadOnly(), placements.ToReadOnly(),
				(referencePlacement, placement) => referencePlacement.HasSameElevation(placement)))
			{
				reason = Strings.LevelsHaveDifferentElevations;

				return false;
			}

			if (!AllPairs(referencePlacements.ToReadOnly(), placements.ToReadOnly(),
				(referencePlacement, placement) => referencePlacement.HasSameOrientation(placement)))
			{
				reason = Strings.LevelsPlacedDifferently;

				return false;
			}

			reason = null;

			return true;
		}

		/// <summary>
		/// The result is true if either list is empty, and it stops at the first pair that fails to
		/// match.
		/// </summary>
		private static bool AllPairs<TPlacement>(
			ReadOnlyList<TPlacement> referencePlacements, ReadOnlyList<TPlacement> placements,
			Func<TPlacement, TPlacement, bool> match)
		{
			foreach (TPlacement referencePlacement in referencePlacements)
			{
				foreach (TPlacement placement in placements)
				{
					if (!match(referencePlacement, placement))
						return false;
				}
			}

			return true;
		}
	}
}
