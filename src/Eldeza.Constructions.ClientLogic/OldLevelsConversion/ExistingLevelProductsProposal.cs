/*
 * Decides which existing level product a new level may take as its insertion, assigns it, and
 * later clears assignments that no longer fit. A candidate fits only when its custom options equal
 * those of the level and its coinciding levels, and when ExistingLevelInsertions reports that
 * placing it under the level's owner closes no containment cycle. SelectFor and
 * SetExistingLevelProduct check against every insertion already set on the new levels. Propose and
 * KeepFitting walk the new levels in tree order and build the insertion set as they go, so each
 * decision is checked only against those made earlier in the same pass.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion
{
	/// <summary>
	/// Existing level products proposed before the old structure conversion.
	/// </summary>
	internal sealed class ExistingLevelProductsProposal
	{
		/// <summary>
		/// Candidates in tree order; this order decides the fallback pick in
		/// FindFirstExistingLevelProduct and the order of SelectFor's result.
		/// </summary>
		private readonly IReadOnlyList<ExistingLevelProduct> _existingLevelProductsInTreeOrder;

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="existingLevelProductsInTreeOrder">Existing levels in tree order.</param>
		internal ExistingLevelProductsProposal(
			IReadOnlyList<ExistingLevelProduct> existingLevelProductsInTreeOrder)
		{
			Guard.ThrowIf.Argument.IsNull(existingLevelProductsInTreeOrder,
				nameof(existingLevelProductsInTreeOrder));

			_existingLevelProductsInTreeOrder = existingLevelProductsInTreeOrder;
		}

		/// <summary>
		/// Selects the existing levels that could become the model of the new level.
		/// </summary>
		/// <param name="level">New level to evaluate.</param>
		/// <param name="newLevelsInTreeOrder">New levels in tree order.</param>
		/// <returns>Existing levels that could become the model of the new level.</returns>
		internal List<ExistingLevelProduct> SelectFor(ProposedConstruction level,
			ReadOnlyList<ProposedConstruction> newLevelsInTreeOrder)
		{
			Guard.ThrowIf.Argument.IsNull(level, nameof(level));
			Guard.ThrowIf.Argument.IsStructNotInitialized(newLevelsInTreeOrder.IsValid, nameof(newLevelsInTreeOrder));
			Guard.ThrowIf.Precondition.Failed(level.IsNewLevel,
				"Only a new level becomes an insertion of an existing level");

			List<ExistingLevelProduct> result = new List<ExistingLevelProduct>();
			// With no candidates the result is empty and the insertions are not collected.
			if (_existingLevelProductsInTreeOrder.Count == 0)
			{
				return result;
			}
			// Computed once because the options are the same for every candidate compared below.
			CustomOptionSet levelOptions = CustomOptionSet.OfLevelWithCoincidingLevels(level);
			// Gathers the insertions currently set on all new levels, so a candidate is rejected
			// when inserting it under this level's owner would close a cycle with any of them.
			ExistingLevelInsertions insertions = ExistingLevelInsertions.Collect(newLevelsInTreeOrder);
			foreach (ExistingLevelProduct existingLevelProduct in
				ReadOnlyListStatic.ToReadOnly(_existingLevelProductsInTreeOrder))
			{
				if (CanBecomeInsertionOf(level, existingLevelProduct, levelOptions, insertions))
				{
					result.Add(existingLevelProduct);
				}
			}
			return result;
		}

		/// <summary>
		/// Assigns an existing level selected by the caller to a new level.
		/// </summary>
		/// <param name="level">New level.</param>
		/// <param name="existingLevelProduct">Selected existing level.</param>
		/// <param name="newLevelsInTreeOrder">New levels in tree order.</param>
		internal void SetExistingLevelProduct(ProposedConstruction level,
			ExistingLevelProduct existingLevelProduct, ReadOnlyList<ProposedConstruction> newLevelsInTreeOrder)
		{
			Guard.ThrowIf.Argument.IsNull(level, nameof(level));
			Guard.ThrowIf.Argument.IsNull(existingLevelProduct, nameof(existingLevelProduct));
			Guard.ThrowIf.Argument.IsStructNotInitialized(newLevelsInTreeOrder.IsValid, nameof(newLevelsInTreeOrder));
			Guard.ThrowIf.Precondition.Failed(level.IsNewLevel,
				"Only a new level becomes an insertion of an existing level");
			ExistingLevelInsertions insertions = ExistingLevelInsertions.Collect(newLevelsInTreeOrder);
			// Repeats the SelectFor test, so only a product that SelectFor would offer can be
			// assigned; any other fails this precondition.
			Guard.ThrowIf.Precondition.Failed(
				CanBecomeInsertionOf(level, existingLevelProduct, CustomOptionSet.OfLevelWithCoincidingLevels(level), insertions),
				"The existing level is one of the levels offered for the level");

			level.SetLevelProduct(modelObject: null, existingLevelProduct);
		}

		/// <summary>
		/// Assigns the nearest compatible existing level to each new level that can become
		/// an insertion of an existing level.
		/// </summary>
		/// <param name="newLevelsInTreeOrder">New levels in tree order.</param>
		internal void Propose(ReadOnlyList<ProposedConstruction> newLevelsInTreeOrder)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(newLevelsInTreeOrder.IsValid, nameof(newLevelsInTreeOrder));
			if (_existingLevelProductsInTreeOrder.Count == 0)
			{
				return;
			}
			// Dictionary.Add throws on a duplicate Id, so the candidate list must hold each id
			// once.
			Dictionary<ProductId, ExistingLevelProduct> existingLevelProductById =
				new Dictionary<ProductId, ExistingLevelProduct>(_existingLevelProductsInTreeOrder.Count);
			foreach (ExistingLevelProduct existingLevelProduct in
				ReadOnlyListStatic.ToReadOnly(_existingLevelProductsInTreeOrder))
			{
				existingLevelProductById.Add(existingLevelProduct.Id, existingLevelProduct);
			}
			// A group of coinciding levels is handled through its first member in tree order;
			// HashSet.Add returns false for the later members, which are skipped.
			HashSet<CoincidingLevels> processedCoincidingLevels = new HashSet<CoincidingLevels>();
			// Starts empty and grows with each assignment below, so a level is checked only
			// against insertions made earlier in this pass.
			ExistingLevelInsertions insertions = new ExistingLevelInsertions();
			foreach (ProposedConstruction level in newLevelsInTreeOrder)
			{
				CoincidingLevels? coincidingLevels = level.CoincidingLevels;
				if (coincidingLevels != null
					&& !processedCoincidingLevels.Add(coincidingLevels))
				{
					continue;
				}
				CustomOptionSet levelOptions = CustomOptionSet.OfLevelWithCoincidingLevels(level);
				ExistingLevelProduct? existingLevelProduct =
					FindNearestExistingLevelProduct(level, levelOptions, existingLevelProductById, insertions);
				// The tree-order fallback runs only when the level has custom options; with an
				// empty option set and no fitting sibling, the level's product is left unchanged.
				if (existingLevelProduct == null && !levelOptions.IsEmpty)
				{
					existingLevelProduct = FindFirstExistingLevelProduct(level, levelOptions, insertions);
				}
				if (existingLevelProduct != null)
				{
					level.SetLevelProduct(modelObject: null, existingLevelProduct);
					// Recorded so that later levels in tree order cannot take a product that would
					// close a cycle with this one.
					insertions.Add(level, existingLevelProduct);
				}
			}
		}

		/// <summary>
		/// Keeps the existing-level insertions compatible with their new owners.
		/// </summary>
		/// <param name="newLevelsInTreeOrder">New levels in tree order.</param>
		internal void KeepFitting(ReadOnlyList<ProposedConstruction> newLevelsInTreeOrder)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(newLevelsInTreeOrder.IsValid, nameof(newLevelsInTreeOrder));
			if (_existingLevelProductsInTreeOrder.Count == 0)
			{
				return;
			}
			HashSet<CoincidingLevels> processedCoincidingLevels = new HashSet<CoincidingLevels>();
			// Rebuilt in tree order from the assignments that are kept, so an earlier kept
			// insertion wins over a later one that would close a cycle with it, and the later one
			// is cleared.
			ExistingLevelInsertions insertions = new ExistingLevelInsertions();
			foreach (ProposedConstruction level in newLevelsInTreeOrder)
			{
				ExistingLevelProduct? existingLevelProduct = level.ExistingLevelProduct;
				if (existingLevelProduct == null)
				{
					continue;
				}
				CoincidingLevels? coincidingLevels = level.CoincidingLevels;
				if (coincidingLevels != null
					&& !processedCoincidingLevels.Add(coincidingLevels))
				{
					// Later members of a coinciding group are neither checked nor cleared here.
					continue;
				}
				if (CanBecomeInsertionOf(level, existingLevelProduct,
					CustomOptionSet.OfLevelWithCoincidingLevels(level), insertions))
				{
					insertions.Add(level, existingLevelProduct);
				}
				else
				{
					level.SetLevelProduct(modelObject: null, existingLevelProduct: null);
				}
			}
		}

		/// <summary>
		/// Looks among the levels of the same owner for those backed by a candidate existing
		/// product and picks the one whose elevation is closest to this level's. A level without an
		/// owner gets null.
		/// </summary>
		private static ExistingLevelProduct? FindNearestExistingLevelProduct(ProposedConstruction level,
			CustomOptionSet options, ReadOnlyDictionary<ProductId, ExistingLevelProduct> existingLevelProductById,
			ExistingLevelInsertions insertions)
		{
			ProposedConstruction? owner = level.Owner;
			if (owner == null)
			{
				return null;
			}
			double elevation = new LevelPlacement(level.PlacementInOwner).Elevation;
			ExistingLevelProduct? nearestExistingLevelProduct = null;
			double nearestDistance = double.MaxValue;
			LevelPlacement nearestPlacement = default;
			foreach (ProposedConstruction ownedLevel in ReadOnlyListStatic.ToReadOnly(owner.OwnedLevels))
			{
				if (!ownedLevel.TryGetExistingProduct(out ProductId productId)
					|| !existingLevelProductById.TryGetValue(productId,
						out ExistingLevelProduct? existingLevelProduct)
					|| !CanBecomeInsertionOf(level, existingLevelProduct, options, insertions))
				{
					continue;
				}
				LevelPlacement placement = new LevelPlacement(ownedLevel.PlacementInOwner);
				// Example: a level at 3.0 m with siblings at 2.5 m and 3.5 m gives a distance of
				// 0.5 for both; IsNearer then prefers the 2.5 m one because its placement compares
				// lower.
				double distance = Math.Abs(placement.Elevation - elevation);
				// The first accepted sibling is taken unconditionally, so the default
				// nearestPlacement is never compared.
				if (nearestExistingLevelProduct == null
					|| IsNearer(distance, placement, existingLevelProduct,
						nearestDistance, nearestPlacement, nearestExistingLevelProduct))
				{
					nearestExistingLevelProduct = existingLevelProduct;
					nearestDistance = distance;
					nearestPlacement = placement;
				}
			}
			return nearestExistingLevelProduct;
		}

		/// <summary>
		/// Orders by elevation distance, then by LevelPlacement order (elevation, then axes), then
		/// by ModelObjectId, so the pick does not depend on the order of OwnedLevels unless all
		/// three keys tie. Strict less-than keeps the earlier winner on a full tie.
		/// </summary>
		private static bool IsNearer(double distance, LevelPlacement placement,
			ExistingLevelProduct product, double nearestDistance, LevelPlacement nearestPlacement,
			ExistingLevelProduct nearestProduct)
		{
			int distanceComparison = distance.CompareTo(nearestDistance);
			if (distanceComparison != 0)
			{
				return distanceComparison < 0;
			}
			int placementComparison = placement.CompareTo(nearestPlacement);
			if (placementComparison != 0)
			{
				return placementComparison < 0;
			}
			return product.Id.ModelObjectId.CompareTo(nearestProduct.Id.ModelObjectId) < 0;
		}

		/// <summary>
		/// Returns the first fitting candidate in tree order, or null when none fits.
		/// </summary>
		private ExistingLevelProduct? FindFirstExistingLevelProduct(ProposedConstruction level,
			CustomOptionSet options, ExistingLevelInsertions insertions)
		{
			foreach (ExistingLevelProduct existingLevelProduct in
				ReadOnlyListStatic.ToReadOnly(_existingLevelProductsInTreeOrder))
			{
				if (CanBecomeInsertionOf(level, existingLevelProduct, options, insertions))
				{
					return existingLevelProduct;
				}
			}
			return null;
		}

		/// <summary>
		/// The option test runs first, so the cycle search in CanInsert runs only for option
		/// matches; a null owner makes CanInsert return true.
		/// </summary>
		private static bool CanBecomeInsertionOf(ProposedConstruction level,
			ExistingLevelProduct existingLevelProduct, CustomOptionSet levelOptions, ExistingLevelInsertions insertions)
		{
			return existingLevelProduct.Options.Equals(levelOptions)
				&& insertions.CanInsert(existingLevelProduct, level.Owner);
		}
	}
}
