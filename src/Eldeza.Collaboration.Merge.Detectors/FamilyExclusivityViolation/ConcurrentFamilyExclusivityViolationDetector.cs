/*
 * Detects merge conflicts in which a product or a product view ends up with more than one family
 * sharing a single-family description, and checks whether such conflicts have since been resolved.
 * Both Detect overloads start by scanning operations for references added to family collections.
 * This gives a set of product family ids and a map from each view family id to its view. The
 * merged-transactions overload pairs families added locally with families added on the other side.
 * The resolving-transactions overload also examines families, products and views that new
 * resolving transactions restore, and passes the family ids it has already reported on to later
 * scans. The InvariantRestored overloads hand each of the six conflict kinds to
 * FamilyExclusivityChecker.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation;
using Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;
using Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View;
using Eldeza.Collaboration.Merge.Detectors.ImplicitResolutionChecker;
using Eldeza.Collaboration.Merge.Detectors.Utilities;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Collaboration.VCS;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Eldeza.Collaboration.Merge.Detectors.FamilyExclusivityViolation
{
	/// <summary>
	/// Tagged with the merge-session lifetime scope, so one instance and its id generator serve the
	/// whole scope that matches the tag.
	/// </summary>
	[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
	internal sealed class ConcurrentFamilyExclusivityViolationDetector
		: IConcurrentMergedTransactionsConflictDetector<IFamilyExclusivityViolationConflict>,
		IConcurrentResolvingTransactionsConflictDetector<IFamilyExclusivityViolationConflict>,
		IConcurrentInvariantRestorationChecker<ProductLocalVsOtherFamilyCreateCreateConflict>,
		IConcurrentInvariantRestorationChecker<ProductLocalVsOtherFamilyCreateRestoreConflict>,
		IConcurrentInvariantRestorationChecker<ProductSingleFamilyMultipleInstancesConflict>,
		IConcurrentInvariantRestorationChecker<ViewLocalVsOtherFamilyCreateCreateConflict>,
		IConcurrentInvariantRestorationChecker<ViewLocalVsOtherFamilyCreateRestoreConflict>,
		IConcurrentInvariantRestorationChecker<ViewSingleFamilyMultipleInstancesConflict>
	{
		/// <summary>
		/// Source of conflict ids. Generate is called once for every conflict object built, at the
		/// moment it is built, so ids are drawn whenever a lazy result is enumerated.
		/// </summary>
		private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;

		public ConcurrentFamilyExclusivityViolationDetector(IConcurrentMergeConflictIdGenerator conflictIdGenerator)
		{
			Guard.ThrowIf.Argument.IsNull(conflictIdGenerator, nameof(conflictIdGenerator));

			_conflictIdGenerator = conflictIdGenerator;
		}

		public MergeConflictsCategory Order => MergeConflictsCategory.InvariantViolatedDueToMerge;

		/// <summary>
		/// Reports only create-create conflicts: a locally added single family whose product or
		/// view holds exactly one other family of the same description, and that other family was
		/// added on the other side. The result is lazy, so ids are generated while the caller
		/// enumerates it, and each new enumeration builds new conflicts with new ids.
		/// </summary>
		public IEnumerable<IMergeConflict> Detect(MergeSessionConfiguration sessionConfiguration, IMergeRepositoryReadAccess readAccess)
		{
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			var operations = sessionConfiguration.MergedOperations;

			var repositoryAccess = readAccess.RepositoryAccess;

			// The two sides are scanned separately so that each conflict can record which side
			// added which family.
			var (localAddedProductFamilies, localAddedViewFamilies) = FindAddedFamilies(operations.LocalOperations, repositoryAccess);
			var (otherAddedProductFamilies, otherAddedViewFamilies) = FindAddedFamilies(operations.OtherOperations, repositoryAccess);

			var conflictsInProductFamilies = DetectProductFamilyConflictsInMergedTransactions(repositoryAccess, localAddedProductFamilies, otherAddedProductFamilies);
			var conflictsInViewFamilies = DetectViewFamilyConflictsInMergedTransactions(repositoryAccess, localAddedViewFamilies, otherAddedViewFamilies);

			return conflictsInProductFamilies.Concat(conflictsInViewFamilies);
		}

		/// <summary>
		/// Families that the new resolving transactions add are treated as restored families and
		/// compared against both merged sides. Products and views that the transactions make
		/// available again are then scanned whole for violating groups.
		/// </summary>
		public IEnumerable<IMergeConflict> Detect(MergeSessionConfiguration sessionConfiguration, IMergeRepositoryReadAccess readAccess, ReadOnlyList<Transaction> newResolvingTransactions)
		{
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			Guard.ThrowIf.Argument.IsStructNotInitialized(newResolvingTransactions.IsValid, nameof(newResolvingTransactions));

			var repositoryAccess = readAccess.RepositoryAccess;

			var (addedProductFamilies, addedViewFamilies) = FindAddedFamilies(newResolvingTransactions, repositoryAccess);
			var restoredProductsIds = FindRestoredProducts(newResolvingTransactions, repositoryAccess);
			var restoredViewsIds = FindRestoredViews(newResolvingTransactions, repositoryAccess);

			// If the new transactions add or restore nothing, no group can have changed, so the
			// merged operations are not scanned at all.
			if(addedProductFamilies.Count == 0 && addedViewFamilies.Count == 0
				&& restoredProductsIds.Count == 0 && restoredViewsIds.Count == 0)
			{
				return Enumerable.Empty<IMergeConflict>();
			}

			var operations = sessionConfiguration.MergedOperations;

			// The merged sides are still needed here, to tell whether the partner of a restored
			// family was added locally or on the other side.
			var (localAddedProductFamilies, localAddedViewFamilies) = FindAddedFamilies(operations.LocalOperations, repositoryAccess);
			var (otherAddedProductFamilies, otherAddedViewFamilies) = FindAddedFamilies(operations.OtherOperations, repositoryAccess);

			// These two calls run eagerly, so their ids are generated during Detect. They also
			// return every family id that already belongs to a reported group. Those sets must be
			// complete before the lazy scans below, which use them to avoid reporting the same
			// group twice.
			var (productFamilyConflicts, conflictingRestoredProductFamilies) = DetectProductFamilyConflictsAmongRestoredFamilies(
				repositoryAccess,
				localAddedProductFamilies,
				otherAddedProductFamilies,
				addedProductFamilies);

			var (viewFamilyConflicts, conflictingRestoredViewFamilies) = DetectViewFamilyConflictsAmongRestoredFamilies(
				repositoryAccess,
				localAddedViewFamilies,
				otherAddedViewFamilies,
				addedViewFamilies);

			// Lazy: the conflicts from whole restored products and views, and their ids, are
			// created only when the concatenated result is enumerated.
			var productsFamilyConflicts = DetectFamilyConflictsAmongRestoredProducts(
				repositoryAccess,
				localAddedProductFamilies,
				otherAddedProductFamilies,
				localAddedViewFamilies,
				otherAddedViewFamilies,
				restoredProductsIds,
				restoredViewsIds,
				conflictingRestoredProductFamilies,
				conflictingRestoredViewFamilies);

			var viewsFamilyConflicts = DetectFamilyConflictsAmongRestoredViews(
				repositoryAccess,
				localAddedViewFamilies,
				otherAddedViewFamilies,
				restoredViewsIds,
				conflictingRestoredViewFamilies);

			// Output order is restored product families, restored view families, restored views,
			// then restored products.
			return productFamilyConflicts.Concat(viewFamilyConflicts).Concat(viewsFamilyConflicts).Concat(productsFamilyConflicts);
		}


		/// <summary>
		/// Adapter for merged operations, which carry ids: only the wrapped operations are scanned.
		/// </summary>
		private static (HashSet<RepositoryObjectId> productFamilies, Dictionary<RepositoryObjectId, ViewId> viewFamilies) FindAddedFamilies(
			ReadOnlyList<OperationWithId<Core.Operations.Operation>> operations,
			IRepositoryReadAccess readAccess)
		{
			return FindAddedFamilies(operations.AsEnumerable().Select(o => o.Operation), readAccess);
		}

		/// <summary>
		/// Flattens the operations of all transactions, keeping transaction order.
		/// </summary>
		private static (HashSet<RepositoryObjectId> productFamilies, Dictionary<RepositoryObjectId, ViewId> viewFamilies) FindAddedFamilies(
			ReadOnlyList<Transaction> transactions,
			IRepositoryReadAccess readAccess)
		{
			return FindAddedFamilies(transactions.AsEnumerable().SelectMany(t => t.Operations), readAccess);
		}

		/// <summary>
		/// Only add-reference operations count. A product family is kept only if the product, read
		/// with the Available strategy, contains it in the state read here. A view family is kept
		/// only if its product view contains it, and the map stores the view that owns the
		/// collection. A family added to views twice keeps the last view written, because the
		/// indexer overwrites rather than throwing. Duplicate product families simply collapse in
		/// the set.
		/// </summary>
		private static (HashSet<RepositoryObjectId> productFamilies, Dictionary<RepositoryObjectId, ViewId> viewFamilies) FindAddedFamilies(
			IEnumerable<Core.Operations.Operation> operations,
			IRepositoryReadAccess readAccess)
		{
			var productFamilies = new HashSet<RepositoryObjectId>();
			var viewFamilies = new Dictionary<RepositoryObjectId, ViewId>();

			foreach(var operation in operations)
			{
				if(operation is not Core.Operations.AddReferenceIdToCollectionOperation addReferenceOperation)
				{
					continue;
				}

				if(addReferenceOperation.IsProductFamilyAvailabilityModification(readAccess))
				{
					var productId = addReferenceOperation.CollectionOwnerId.ModelId;
					var referencedId = addReferenceOperation.ReferencedId;

					var product = readAccess.GetProduct(productId, ObjectAccessStrategy.Available);
					if(product.ContainsFamily(referencedId))
					{
						productFamilies.Add(referencedId);
					}
				}
				else if(addReferenceOperation.IsViewFamilyAvailabilityModification(readAccess))
				{
					var viewId = new ViewId(addReferenceOperation.CollectionOwnerId);
					var referencedId = addReferenceOperation.ReferencedId;

					var productView = readAccess.GetProductView(viewId);
					if(productView.ContainsFamily(referencedId))
					{
						viewFamilies[referencedId] = new ViewId(addReferenceOperation.CollectionOwnerId);
					}
				}
			}

			return (productFamilies, viewFamilies);
		}

		/// <summary>
		/// A product counts as restored when an operation removes a reference from a collection the
		/// product owns and that removal is a product-availability modification. The id is the
		/// owner's model id, and the set drops repeats across transactions.
		/// </summary>
		private static HashSet<ModelId> FindRestoredProducts(ReadOnlyList<Transaction> transactions, IRepositoryReadAccess readAccess)
		{
			var productsIds = new HashSet<ModelId>();

			foreach(var transaction in transactions)
			{
				foreach(var operation in transaction.Operations.ToReadOnly())
				{
					if(operation is not Core.Operations.RemoveReferenceIdFromCollectionOperation removeReferenceOperation)
					{
						continue;
					}

					if(!removeReferenceOperation.IsProductAvailabilityModification(readAccess))
					{
						continue;
					}

					var productId = removeReferenceOperation.CollectionOwnerId.ModelId;

					productsIds.Add(productId);
				}
			}

			return productsIds;
		}

		/// <summary>
		/// A view counts as restored when an add-reference operation is a product-view availability
		/// modification. Unlike the family case, the view id is built from the referenced id, not
		/// from the collection owner.
		/// </summary>
		private static HashSet<ViewId> FindRestoredViews(ReadOnlyList<Transaction> transactions, IRepositoryReadAccess readAccess)
		{
			var viewsIds = new HashSet<ViewId>();

			foreach(var transaction in transactions)
			{
				foreach(var operation in transaction.Operations.ToReadOnly())
				{
					if(operation is not Core.Operations.AddReferenceIdToCollectionOperation addReferenceOperation)
					{
						continue;
					}

					if(!addReferenceOperation.IsProductViewAvailabilityModification(readAccess))
					{
						continue;
					}

					var viewId = new ViewId(addReferenceOperation.ReferencedId);

					viewsIds.Add(viewId);
				}
			}

			return viewsIds;
		}


		/// <summary>
		/// Only locally added families are iterated, so each local/other pair is reported once.
		/// Example: a product holds A, added locally, and B, added on the other side, both of one
		/// single-family description. The list is [A, B], the partner of A is B, and the conflict
		/// is (A, B). Groups of three or more, and pairs whose partner was not added on the other
		/// side, yield nothing here.
		/// </summary>
		private IEnumerable<IMergeConflict> DetectProductFamilyConflictsInMergedTransactions(
			IRepositoryReadAccess readAccess,
			IReadOnlySet<RepositoryObjectId> localAddedProductFamilies,
			IReadOnlySet<RepositoryObjectId> otherAddedProductFamilies)
		{
			foreach(var localFamilyId in localAddedProductFamilies)
			{
				if(!TryGetAvailableProductSingleFamily(readAccess, localFamilyId, out var familyIds))
				{
					continue;
				}

				// The ids are selected lazily, so they are materialized once before being counted
				// and searched.
				var orderedFamilyIds = familyIds.ToConstantList();

				// A group of one holds only the family itself, so nothing is violated.
				if(orderedFamilyIds.Count == 1)
				{
					continue;
				}

				if(orderedFamilyIds.Count == 2)
				{
					var otherFamilyId = FindAnotherId(orderedFamilyIds, localFamilyId);
					if(otherAddedProductFamilies.Contains(otherFamilyId))
					{
						var conflict = new ProductLocalVsOtherFamilyCreateCreateConflict(
							_conflictIdGenerator.Generate(),
							localFamilyId,
							otherFamilyId);

						yield return conflict;

						continue;
					}
				}
			}
		}

		/// <summary>
		/// Same rule as the product version, but applied per view taken from the map. The partner
		/// only needs to be a key of the other side's map; that it sits in the same view already
		/// follows from listing this view's own families.
		/// </summary>
		private IEnumerable<IMergeConflict> DetectViewFamilyConflictsInMergedTransactions(
			IRepositoryReadAccess readAccess,
			Dictionary<RepositoryObjectId, ViewId> localAddedViewFamilies,
			Dictionary<RepositoryObjectId, ViewId> otherAddedViewFamilies)
		{
			foreach(var (localFamilyId, viewId) in localAddedViewFamilies)
			{
				if(!TryGetAvailableViewSingleFamily(readAccess, viewId, localFamilyId, out var familyIds))
				{
					continue;
				}

				var orderedFamilyIds = familyIds.ToConstantList();

				if(orderedFamilyIds.Count == 1)
				{
					continue;
				}

				if(orderedFamilyIds.Count == 2)
				{
					var otherFamilyId = FindAnotherId(orderedFamilyIds, localFamilyId);
					if(otherAddedViewFamilies.ContainsKey(otherFamilyId))
					{
						var conflict = new ViewLocalVsOtherFamilyCreateCreateConflict(
							_conflictIdGenerator.Generate(),
							viewId,
							localFamilyId,
							otherFamilyId);

						yield return conflict;

						continue;
					}
				}
			}
		}

		/// <summary>
		/// For each restored single family whose product holds other families of its description,
		/// exactly one conflict is built per group. If the partner of a pair was added locally, the
		/// partner fills the local slot and RestoredUsedInLocal is false. If the partner was added
		/// on the other side, the restored family fills the local slot and the flag is true.
		/// </summary>
		private (IEnumerable<IMergeConflict> conflicts, HashSet<RepositoryObjectId> conflictingRestoredFamilyDescriptions) DetectProductFamilyConflictsAmongRestoredFamilies(
			IRepositoryReadAccess readAccess,
			ReadOnlySet<RepositoryObjectId> localAddedProductFamilies,
			ReadOnlySet<RepositoryObjectId> otherAddedProductFamilies,
			ReadOnlySet<RepositoryObjectId> restoredProductFamilies)
		{
			var conflictingRestoredFamilyDescriptions = new HashSet<RepositoryObjectId>();
			var conflicts = new List<IMergeConflict>();

			foreach(var restoredFamilyId in restoredProductFamilies)
			{
				if(!TryGetAvailableProductSingleFamily(readAccess, restoredFamilyId, out var familyIds))
				{
					continue;
				}

				var orderedFamilyIds = familyIds.ToConstantList();
				if(orderedFamilyIds.Count == 1)
				{
					continue;
				}

				// Every id of a handled group was added to the set below, so checking the first id
				// finds the group whatever order GetFamilies returns. Example: restored A and B
				// share a group. A records [A, B]; B's list then starts with A or B, both present,
				// so B is skipped.
				if(conflictingRestoredFamilyDescriptions.Contains(orderedFamilyIds.First()))
				{
					continue;
				}

				// The group is claimed before its conflict kind is chosen, so even a
				// multiple-instances group is recorded. The returned set lets the whole-product
				// scans skip it.
				conflictingRestoredFamilyDescriptions.AddRange(orderedFamilyIds.AsReadOnly());

				if(orderedFamilyIds.Count == 2)
				{
					var anotherFamilyId = FindAnotherId(orderedFamilyIds, restoredFamilyId);

					// The local side is tested first, so a partner added on both sides yields the
					// RestoredUsedInLocal false form.
					if(localAddedProductFamilies.Contains(anotherFamilyId))
					{
						var conflict = new ProductLocalVsOtherFamilyCreateRestoreConflict(
							_conflictIdGenerator.Generate(),
							anotherFamilyId,
							restoredFamilyId,
							RestoredUsedInLocal: false);

						conflicts.Add(conflict);

						continue;
					}

					if(otherAddedProductFamilies.Contains(anotherFamilyId))
					{
						var conflict = new ProductLocalVsOtherFamilyCreateRestoreConflict(
							_conflictIdGenerator.Generate(),
							restoredFamilyId,
							anotherFamilyId,
							RestoredUsedInLocal: true);

						conflicts.Add(conflict);

						continue;
					}
				}

				// Reached for every group of three or more and for pairs whose partner is in
				// neither added set.
				var familyExclusivityViolationConflict = new ProductSingleFamilyMultipleInstancesConflict(
					_conflictIdGenerator.Generate(),
					orderedFamilyIds);

				conflicts.Add(familyExclusivityViolationConflict);
			}

			return (conflicts, conflictingRestoredFamilyDescriptions);
		}

		/// <summary>
		/// Mirrors the product version, with each restored family's view taken from the map. The
		/// set of claimed ids holds family ids only and is shared across views.
		/// </summary>
		private (IEnumerable<IMergeConflict> conflicts, HashSet<RepositoryObjectId> conflictingRestoredFamilyDescriptions) DetectViewFamilyConflictsAmongRestoredFamilies(
			IRepositoryReadAccess readAccess,
			ReadOnlyDictionary<RepositoryObjectId, ViewId> localAddedViewFamilies,
			ReadOnlyDictionary<RepositoryObjectId, ViewId> otherAddedViewFamilies,
			ReadOnlyDictionary<RepositoryObjectId, ViewId> restoredViewFamilies)
		{
			var conflictingRestoredFamilyDescriptions = new HashSet<RepositoryObjectId>();
			var conflicts = new List<IMergeConflict>();

			foreach(var (familyId, viewId) in restoredViewFamilies)
			{
				if(!TryGetAvailableViewSingleFamily(readAccess, viewId, familyId, out var restoredFamilyIds))
				{
					continue;
				}

				var orderedFamilyIds = restoredFamilyIds.ToConstantList();
				if(orderedFamilyIds.Count == 1)
				{
					continue;
				}

				if(conflictingRestoredFamilyDescriptions.Contains(orderedFamilyIds.First()))
				{
					continue;
				}

				conflictingRestoredFamilyDescriptions.AddRange(orderedFamilyIds.AsReadOnly());

				if(orderedFamilyIds.Count == 2)
				{
					var anotherId = FindAnotherId(orderedFamilyIds, familyId);

					if(localAddedViewFamilies.ContainsKey(anotherId))
					{
						var conflict = new ViewLocalVsOtherFamilyCreateRestoreConflict(
							_conflictIdGenerator.Generate(),
							viewId,
							anotherId,
							familyId,
							RestoredUsedInLocal: false);

						conflicts.Add(conflict);

						continue;
					}

					if(otherAddedViewFamilies.ContainsKey(anotherId))
					{
						var conflict = new ViewLocalVsOtherFamilyCreateRestoreConflict(
							_conflictIdGenerator.Generate(),
							viewId,
							familyId,
							anotherId,
							RestoredUsedInLocal: true);

						conflicts.Add(conflict);

						continue;
					}
				}

				var familyExclusivityViolationConflict = new ViewSingleFamilyMultipleInstancesConflict(
					_conflictIdGenerator.Generate(),
					viewId,
					orderedFamilyIds);

				conflicts.Add(familyExclusivityViolationConflict);
			}

			return (conflicts, conflictingRestoredFamilyDescriptions);
		}

		/// <summary>
		/// Scans each restored view that is still available. Views in restoredViews are scanned
		/// only here, because DetectFamilyConflictsAmongRestoredProducts skips them.
		/// </summary>
		private IEnumerable<IMergeConflict> DetectFamilyConflictsAmongRestoredViews(
			IRepositoryReadAccess readAccess,
			IReadOnlyDictionary<RepositoryObjectId, ViewId> localAddedViewFamilies,
			IReadOnlyDictionary<RepositoryObjectId, ViewId> otherAddedViewFamilies,
			IReadOnlySet<ViewId> restoredViews,
			IReadOnlySet<RepositoryObjectId> conflictingRestoredViewFamilies)
		{
			foreach(var viewId in restoredViews)
			{
				if(!TryGetAvailableView(readAccess, viewId, out var restoredView))
				{
					continue;
				}

				var conflicts = DetectFamilyConflictsInView(
					restoredView,
					localAddedViewFamilies,
					otherAddedViewFamilies,
					conflictingRestoredViewFamilies);

				foreach(var conflict in conflicts)
				{
					yield return conflict;
				}
			}
		}

		/// <summary>
		/// For each restored product that is still available, its own family groups are scanned,
		/// then the groups of each of its views. Views that are themselves restored are left to
		/// DetectFamilyConflictsAmongRestoredViews, so no view is scanned twice from this path.
		/// </summary>
		private IEnumerable<IMergeConflict> DetectFamilyConflictsAmongRestoredProducts(
			IRepositoryReadAccess readAccess,
			IReadOnlySet<RepositoryObjectId> localAddedProductFamilies,
			IReadOnlySet<RepositoryObjectId> otherAddedProductFamilies,
			IReadOnlyDictionary<RepositoryObjectId, ViewId> localAddedViewFamilies,
			IReadOnlyDictionary<RepositoryObjectId, ViewId> otherAddedViewFamilies,
			IReadOnlySet<ModelId> restoredProducts,
			IReadOnlySet<ViewId> restoredViews,
			IReadOnlySet<RepositoryObjectId> conflictingRestoredProductFamilies,
			IReadOnlySet<RepositoryObjectId> conflictingRestoredViewFamilies)
		{
			foreach(var productId in restoredProducts)
			{
				if(!readAccess.TryGetProduct(productId, out var restoredProduct, ObjectAccessStrategy.Available))
				{
					continue;
				}

				var productFamilyConflicts = DetectFamilyConflictsInProduct(
					restoredProduct,
					localAddedProductFamilies,
					otherAddedProductFamilies,
					conflictingRestoredProductFamilies);

				foreach(var conflict in productFamilyConflicts)
				{
					yield return conflict;
				}

				foreach(var view in restoredProduct.ModelViewsRead)
				{
					if(restoredViews.Contains(view.Id))
					{
						continue;
					}

					var viewFamilyConflicts = DetectFamilyConflictsInView(
						view,
						localAddedViewFamilies,
						otherAddedViewFamilies,
						conflictingRestoredViewFamilies);

					foreach(var conflict in viewFamilyConflicts)
					{
						yield return conflict;
					}
				}
			}
		}


		private IEnumerable<IMergeConflict> DetectFamilyConflictsInView(
			IReadOnlyProductView view,
			IReadOnlyDictionary<RepositoryObjectId, ViewId> localAddedViewFamilies,
			IReadOnlyDictionary<RepositoryObjectId, ViewId> otherAddedViewFamilies,
			IReadOnlySet<RepositoryObjectId> conflictingRestoredViewFamilies)
		{
			// BuildFamilyExclusivityViolations returns an optional collection whose ids are used
			// as description ids for GetFamilies. If it is absent or empty, there is nothing to
			// report.
			var conflictingFamiliesIds = view.AsFamilyComposition().BuildFamilyExclusivityViolations();

			if(!conflictingFamiliesIds.HasNonEmptyValue())
			{
				yield break;
			}

			foreach(var familyNameId in conflictingFamiliesIds.Value)
			{
				var orderedFamilyIds = view.GetFamilies(familyNameId).ToConstantList(f => f.Id.DataObjectId);

				// Groups already claimed while handling restored families are skipped. Any member
				// would match, so the first id is enough.
				if(conflictingRestoredViewFamilies.Contains(orderedFamilyIds[0]))
				{
					continue;
				}

				// Both orientations are tried so that the locally added family is always listed
				// first. Example: the list [B, A], with A local and B other, fails the first test,
				// and the second yields (A, B).
				if(orderedFamilyIds.Count == 2)
				{
					if(localAddedViewFamilies.ContainsKey(orderedFamilyIds[0]) && otherAddedViewFamilies.ContainsKey(orderedFamilyIds[1]))
					{
						var conflict = new ViewLocalVsOtherFamilyCreateCreateConflict(
							_conflictIdGenerator.Generate(),
							view.Id,
							orderedFamilyIds[0],
							orderedFamilyIds[1]);

						yield return conflict;

						continue;
					}

					if(localAddedViewFamilies.ContainsKey(orderedFamilyIds[1]) && otherAddedViewFamilies.ContainsKey(orderedFamilyIds[0]))
					{
						var conflict = new ViewLocalVsOtherFamilyCreateCreateConflict(
							_conflictIdGenerator.Generate(),
							view.Id,
							orderedFamilyIds[1],
							orderedFamilyIds[0]);

						yield return conflict;

						continue;
					}
				}


				// Any group that is not a local/other pair, including a pair added by neither
				// side, is reported as multiple instances together with the view.
				var familyExclusivityViolationConflict = new ViewSingleFamilyMultipleInstancesConflict(
					_conflictIdGenerator.Generate(),
					view.Id,
					orderedFamilyIds);

				yield return familyExclusivityViolationConflict;
			}
		}

		/// <summary>
		/// Product counterpart of DetectFamilyConflictsInView, following the same skip,
		/// pair-orientation and fallback rules, but with product conflict types that carry no view.
		/// </summary>
		private IEnumerable<IMergeConflict> DetectFamilyConflictsInProduct(
			IReadOnlyProduct product,
			IReadOnlySet<RepositoryObjectId> localAddedProductFamilies,
			IReadOnlySet<RepositoryObjectId> otherAddedProductFamilies,
			IReadOnlySet<RepositoryObjectId> conflictingRestoredProductFamilies)
		{
			var conflictingFamiliesIds = product.AsFamilyComposition().BuildFamilyExclusivityViolations();

			if(!conflictingFamiliesIds.HasNonEmptyValue())
			{
				yield break;
			}

			foreach(var familyNameId in conflictingFamiliesIds.Value)
			{
				var orderedFamilyIds = product.GetFamilies(familyNameId).ToConstantList(f => f.Id.DataObjectId);

				if(conflictingRestoredProductFamilies.Contains(orderedFamilyIds[0]))
				{
					continue;
				}

				if(orderedFamilyIds.Count == 2)
				{
					if(localAddedProductFamilies.Contains(orderedFamilyIds[0]) && otherAddedProductFamilies.Contains(orderedFamilyIds[1]))
					{
						var conflict = new ProductLocalVsOtherFamilyCreateCreateConflict(
							_conflictIdGenerator.Generate(),
							orderedFamilyIds[0],
							orderedFamilyIds[1]);

						yield return conflict;

						continue;
					}

					if(localAddedProductFamilies.Contains(orderedFamilyIds[1]) && otherAddedProductFamilies.Contains(orderedFamilyIds[0]))
					{
						var conflict = new ProductLocalVsOtherFamilyCreateCreateConflict(
							_conflictIdGenerator.Generate(),
							orderedFamilyIds[1],
							orderedFamilyIds[0]);

						yield return conflict;

						continue;
					}
				}

				var familyExclusivityViolationConflict = new ProductSingleFamilyMultipleInstancesConflict(
					_conflictIdGenerator.Generate(),
					orderedFamilyIds);

				yield return familyExclusivityViolationConflict;
			}
		}


		/// <summary>
		/// Returns the first entry not equal to id: for [A, B] and id A it returns B. Callers use
		/// it only on two-entry lists taken from id's own group.
		/// </summary>
		private static RepositoryObjectId FindAnotherId(ReadOnlyList<RepositoryObjectId> families, RepositoryObjectId id)
		{
			return families.First(another => !another.Equals(id));
		}

		/// <summary>
		/// Succeeds only when the family's description is a single family and the product named by
		/// the family id's model id is available. The out value is the lazily selected ids of every
		/// family in that product sharing the description, and callers materialize it.
		/// </summary>
		private static bool TryGetAvailableProductSingleFamily(
			IRepositoryReadAccess readAccess,
			RepositoryObjectId familyId,
			[MaybeNullWhen(false)] out IEnumerable<RepositoryObjectId> productFamilyIds)
		{
			if(!TryGetSingleFamilyFacade(readAccess, familyId, out var familyFacade))
			{
				productFamilyIds = null;

				return false;
			}

			var productId = familyId.ModelId;
			if(!readAccess.TryGetProduct(productId, out var product, ObjectAccessStrategy.Available))
			{
				productFamilyIds = null;

				return false;
			}

			productFamilyIds = product.GetFamilies(familyFacade.FacadeId).Select(f => f.Id.DataObjectId);

			return true;
		}

		/// <summary>
		/// View counterpart: the view is reached through its product, so the view and its product
		/// must both be available.
		/// </summary>
		private static bool TryGetAvailableViewSingleFamily(
			IRepositoryReadAccess readAccess,
			ViewId viewId,
			RepositoryObjectId familyId,
			[MaybeNullWhen(false)] out IEnumerable<RepositoryObjectId> viewFamilyIds)
		{
			if(!TryGetSingleFamilyFacade(readAccess, familyId, out var familyFacade))
			{
				viewFamilyIds = null;

				return false;
			}

			if(!TryGetAvailableView(readAccess, viewId, out var view))
			{
				viewFamilyIds = null;

				return false;
			}

			viewFamilyIds = view.GetFamilies(familyFacade.FacadeId).Select(f => f.Id.DataObjectId);

			return true;
		}

		/// <summary>
		/// The family is loaded through the repository, and its description is passed on only when
		/// IsSingleFamily is set. Families with other descriptions are never checked for
		/// exclusivity by this detector.
		/// </summary>
		private static bool TryGetSingleFamilyFacade(
			IRepositoryReadAccess readAccess,
			RepositoryObjectId familyId,
			[MaybeNullWhen(false)] out IFamilyDescription familyFacade)
		{
			var facade = readAccess.GetFamily(new FamilyId(familyId)).FamilyDescription;

			if(!facade.IsSingleFamily)
			{
				familyFacade = null;

				return false;
			}

			familyFacade = facade;

			return true;
		}

		/// <summary>
		/// A view is available only if the product found by the view's model id is available and
		/// TryGetModelView finds the view in it.
		/// </summary>
		private static bool TryGetAvailableView(
			IRepositoryReadAccess readAccess,
			ViewId viewId,
			[MaybeNullWhen(false)] out IReadOnlyProductView view)
		{
			if(!readAccess.TryGetProduct(viewId.ModelId, out var product, ObjectAccessStrategy.Available))
			{
				view = null;
				return false;
			}

			return product.TryGetModelView(viewId, out view);
		}


		/// <summary>
		/// Only the two family ids of the pair are passed to the checker, with no product id.
		/// </summary>
		public bool InvariantRestored(IMergeRepositoryReadAccess readAccess, ProductLocalVsOtherFamilyCreateCreateConflict conflict)
		{
			Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			return FamilyExclusivityChecker.ProductFamilyExclusivityRestored(readAccess.RepositoryAccess, conflict.LocalFamilyId, conflict.OtherFamilyId);
		}

		/// <summary>
		/// Checked the same way as a create-create pair, since this conflict also carries a local
		/// and an other family id.
		/// </summary>
		public bool InvariantRestored(IMergeRepositoryReadAccess readAccess, ProductLocalVsOtherFamilyCreateRestoreConflict conflict)
		{
			Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			return FamilyExclusivityChecker.ProductFamilyExclusivityRestored(readAccess.RepositoryAccess, conflict.LocalFamilyId, conflict.OtherFamilyId);
		}

		public bool InvariantRestored(IMergeRepositoryReadAccess readAccess, ProductSingleFamilyMultipleInstancesConflict conflict)
		{
			Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			// The product is taken from the first id's model id, because every id in the group
			// came from one product's families. FamilyIds must therefore be non-empty.
			return FamilyExclusivityChecker.ProductFamilyExclusivityRestored(readAccess.RepositoryAccess, conflict.FamilyIds[0].ModelId, conflict.FamilyIds.AsEnumerable());
		}

		public bool InvariantRestored(IMergeRepositoryReadAccess readAccess, ViewLocalVsOtherFamilyCreateCreateConflict conflict)
		{
			Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			// Passes the conflict's view so the checker looks at that view's families.
			return FamilyExclusivityChecker.ViewFamilyExclusivityRestored(readAccess.RepositoryAccess, conflict.ViewId, conflict.LocalFamilyId, conflict.OtherFamilyId);
		}

		public bool InvariantRestored(IMergeRepositoryReadAccess readAccess, ViewLocalVsOtherFamilyCreateRestoreConflict conflict)
		{
			Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			return FamilyExclusivityChecker.ViewFamilyExclusivityRestored(readAccess.RepositoryAccess, conflict.ViewId, conflict.LocalFamilyId, conflict.OtherFamilyId);
		}

		public bool InvariantRestored(IMergeRepositoryReadAccess readAccess, ViewSingleFamilyMultipleInstancesConflict conflict)
		{
			Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

			// The whole group is passed together with its view. Unlike the product case, no model
			// id is derived from the family ids.
			return FamilyExclusivityChecker.ViewFamilyExclusivityRestored(readAccess.RepositoryAccess, conflict.ViewId, conflict.FamilyIds.AsEnumerable());
		}
	}
}
