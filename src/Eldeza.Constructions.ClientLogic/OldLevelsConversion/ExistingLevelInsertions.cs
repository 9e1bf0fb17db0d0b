using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion
{
	/// <summary>
	/// Set of existing-level insertions that will be created, grouped by the nearest existing
	/// product that owns each one.
	/// </summary>
	internal sealed class ExistingLevelInsertions
	{
		/// <summary>
		/// Keyed by the nearest ancestor that already has an existing product, not by the new level
		/// itself, so insertions made under new intermediate levels are charged to the existing
		/// product above them.
		/// </summary>
		private readonly Dictionary<ProductId, HashSet<ExistingLevelProduct>> _levelProductsByOwner =
			new Dictionary<ProductId, HashSet<ExistingLevelProduct>>();

		/// <summary>
		/// Scans the new level tree and records every existing-level insertion already decided.
		/// </summary>
		/// <param name="newLevels">New levels in tree order.</param>
		/// <returns>Existing-level insertions already proposed for the new levels.</returns>
		internal static ExistingLevelInsertions Collect(ReadOnlyList<ProposedConstruction> newLevels)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(newLevels.IsValid, nameof(newLevels));

			ExistingLevelInsertions result = new ExistingLevelInsertions();
			foreach (ProposedConstruction level in newLevels)
			{
				ExistingLevelProduct existingLevelProduct = level.ExistingLevelProduct;
				if (existingLevelProduct != null)
				{
					result.Add(level, existingLevelProduct);
				}
			}
			return result;
		}

		/// <summary>
		/// Records that a new level is inserting an existing level in its owner.
		/// </summary>
		/// <param name="level">New level.</param>
		/// <param name="existingLevelProduct">Existing level being inserted.</param>
		internal void Add(ProposedConstruction level, ExistingLevelProduct existingLevelProduct)
		{
			Guard.ThrowIf.Argument.IsNull(level, nameof(level));
			Guard.ThrowIf.Argument.IsNull(existingLevelProduct, nameof(existingLevelProduct));

			// A level with no existing product anywhere up its owner chain cannot take part in a
			// cycle, so its insertion is not recorded.
			if (!TryGetNearestExistingProduct(level.Owner, out ProductId owner))
			{
				return;
			}
			if (!_levelProductsByOwner.TryGetValue(owner, out HashSet<ExistingLevelProduct> levelProducts))
			{
				levelProducts = new HashSet<ExistingLevelProduct>();
				_levelProductsByOwner.Add(owner, levelProducts);
			}
			levelProducts.Add(existingLevelProduct);
		}

		/// <summary>
		/// Evaluates whether the existing level can be inserted in the owner through a new level,
		/// considering the already defined insertions and its tree location.
		/// </summary>
		/// <param name="existingLevelProduct">Candidate existing level.</param>
		/// <param name="owner">Level where the existing level would be inserted.</param>
		/// <returns>True if it does not create a cycle; false otherwise.</returns>
		internal bool CanInsert(ExistingLevelProduct existingLevelProduct, ProposedConstruction owner)
		{
			Guard.ThrowIf.Argument.IsNull(existingLevelProduct, nameof(existingLevelProduct));
			// With no existing product above the owner, nothing the candidate contains can be the
			// owner, so any insertion is allowed.
			if (!TryGetNearestExistingProduct(owner, out ProductId ownerId))
			{
				return true;
			}
			// Fast path: with no recorded insertions, only direct containment of the owner can
			// form a cycle.
			if (_levelProductsByOwner.Count == 0)
			{
				return !existingLevelProduct.IsOrContains(ownerId);
			}

			// Depth-first walk over "inserted into" edges: from the candidate, follow every
			// existing level already inserted into a product the current one is or contains.
			// Reaching the owner means the owner would end up inside itself.
			HashSet<ExistingLevelProduct> visited = new HashSet<ExistingLevelProduct> { existingLevelProduct };
			Stack<ExistingLevelProduct> pending = new Stack<ExistingLevelProduct>();
			pending.Push(existingLevelProduct);
			while (pending.Count > 0)
			{
				ExistingLevelProduct current = pending.Pop();
				if (current.IsOrContains(ownerId))
				{
					return false;
				}
				foreach ((ProductId productId, HashSet<ExistingLevelProduct> ownedLevelProducts) in _levelProductsByOwner)
				{
					if (!current.IsOrContains(productId))
					{
						continue;
					}
					foreach (ExistingLevelProduct ownedLevelProduct in ownedLevelProducts)
					{
						// The visited set stops the walk on shared or cyclic insertions; the
						// candidate is seeded first so it is never pushed twice.
						if (visited.Add(ownedLevelProduct))
						{
							pending.Push(ownedLevelProduct);
						}
					}
				}
			}
			return true;
		}

		private static bool TryGetNearestExistingProduct(ProposedConstruction? owner, out ProductId product)
		{
			// Walks from the owner itself up through parents and stops at the first level that has
			// an existing product.
			for (ProposedConstruction? level = owner; level != null; level = level.Parent)
			{
				if (level.TryGetExistingProduct(out product))
				{
					return true;
				}
			}
			// The out value must be set on every path; callers only use it when true is returned.
			product = ProductId.Empty;
			return false;
		}
	}
}
