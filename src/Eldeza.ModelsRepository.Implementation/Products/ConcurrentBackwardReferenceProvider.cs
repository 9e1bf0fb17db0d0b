/*
 * Answers which product instances use a given product, found as backward references through each
 * instance's Product data field, and can narrow them to instances still listed by an available
 * containing product. GetTopLevelBackwardReferences is the base query that every other traversal
 * here calls. GetAllContextsOfProduct walks breadth-first one instance at a time.
 * GetInstanceIdsInAllContexts groups input ids by model and runs a depth-first walk per group,
 * merging into one shared result set. The family lookups resolve which product, view or instances
 * a family affects. No state is kept between calls, and every lookup goes through the read access
 * passed in.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

// The members of this class are thread-safe for reading only if the underlying API is thread safe for reading
namespace Eldeza.ModelsRepository.Implementation.Products;

/// <summary>
/// Implements a concurrent backward reference provider.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentBackwardReferenceProvider : IConcurrentBackwardReferenceProvider
{
	/// <summary>
	/// This method is not an iterator, so the null guards run at call time, while filtering for
	/// Available is deferred until the result is enumerated.
	/// </summary>
	public IEnumerable<IReadOnlyProductInstance> GetTopLevelBackwardReferences(IReadOnlyProduct product, IRepositoryReadAccess readAccess,
		ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Any)
	{
		Guard.ThrowIf.Argument.IsNull(readAccess);
		Guard.ThrowIf.Argument.IsNull(product);

		// These are the instances whose Product field points at this product, wherever they are
		// placed.
		IEnumerable<IReadOnlyProductInstance> productInstances = product.GetObjectReflection()
			.GetReadOnlyBackwardReferences<IReadOnlyProductInstance>(
				ProductInstanceDataFieldIds.Product);

		switch (objectAccessStrategy)
		{
			case ObjectAccessStrategy.Any:
				return productInstances;
			case ObjectAccessStrategy.Available:
				// For example, an instance whose containing product was deleted stays in the Any
				// result but is dropped here.
				return GetAvailableProductInstances(productInstances, readAccess);
			case ObjectAccessStrategy.Deprecated:
				// Deprecated is rejected here even though the enum offers it, so callers must use
				// Any or Available.
				throw new ArgumentException("Cannot use the search for deprecated objects");
			default:
				throw new ArgumentOutOfRangeException(nameof(objectAccessStrategy), objectAccessStrategy, null);
		}
	}


	/// <summary>
	/// An instance is kept only if two checks pass: the product named by its top object's model id
	/// is available, and that product still reports containing the instance. Anything else is
	/// skipped silently.
	/// </summary>
	private static IEnumerable<IReadOnlyProductInstance> GetAvailableProductInstances(
		IEnumerable<IReadOnlyProductInstance> productInstances, IRepositoryReadAccess readAccess)
	{
		foreach (IReadOnlyProductInstance instance in productInstances)
		{
			if (
				readAccess.TryGetProduct(instance.Id.TopObjectId.ModelId, out IReadOnlyProduct? product, ObjectAccessStrategy.Available))
			{
				if (product.ContainsProductInstance(instance))
				{
					yield return instance;
				}
			}
		}
	}


	/// <summary>
	/// Because this is an iterator, the null guards only throw once enumeration starts, not at the
	/// call.
	/// </summary>
	public IEnumerable<InstanceContextId> GetAllContextsOfProduct(IReadOnlyProduct product, IRepositoryReadAccess access,
		ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Any)
	{
		Guard.ThrowIf.Argument.IsNull(access);
		Guard.ThrowIf.Argument.IsNull(product);

		IEnumerable<IReadOnlyProductInstance> topLevelBackwardReferences =
			GetTopLevelBackwardReferences(product, access, objectAccessStrategy);

		foreach (IReadOnlyProductInstance productInstance in topLevelBackwardReferences)
		{
			// For example, if P is used by instance i1 inside product A, and A is used by i2
			// inside B, this yields i1 and then i1 extended by i2's context.
			IEnumerable<ProductInstanceId> productInstanceIds = GetInstanceIdInAllContexts(productInstance.Id,
				access, objectAccessStrategy);

			foreach (ProductInstanceId productInstanceId in productInstanceIds)
			{
				yield return productInstanceId.ToContextId();
			}
		}
	}


	/// <summary>
	/// The walk is breadth-first over a queue, so each id is yielded after the ids one usage level
	/// above it have been queued.
	/// </summary>
	private IEnumerable<ProductInstanceId> GetInstanceIdInAllContexts(ProductInstanceId productInstanceId,
		IRepositoryReadAccess access,
		ObjectAccessStrategy accessStrategy = ObjectAccessStrategy.Any)
	{
		Queue<ProductInstanceId> instanceIdsToProcess = new Queue<ProductInstanceId>();
		instanceIdsToProcess.Enqueue(productInstanceId);

		while (instanceIdsToProcess.TryDequeue(out ProductInstanceId currentProductInstanceId))
		{
			access.TryGetProduct(currentProductInstanceId.TopObjectId.ModelId,
				out IReadOnlyProduct? nextLevelProduct, ObjectAccessStrategy.Available);

			// TryGetProduct's result is not checked. With strategy Any, an id whose top product is
			// unavailable reaches this guard and makes enumeration throw.
			Guard.ThrowIf.Variable.IsNull(nextLevelProduct);

			IEnumerable<IReadOnlyProductInstance> backwardReferences =
				GetTopLevelBackwardReferences(nextLevelProduct, access, accessStrategy);

			foreach (IReadOnlyProductInstance productInstance in backwardReferences)
			{
				// Appending the user instance's context to the top makes the id one level deeper,
				// and that id is expanded in a later iteration.
				instanceIdsToProcess.Enqueue(currentProductInstanceId.AppendToTop(productInstance.Id.ToContextId()));
			}

			// Yielding after queuing means the starting id always comes out first.
			yield return currentProductInstanceId;
		}
	}

	/// <inheritdoc />
	public IReadOnlyCollection<ProductInstanceId> GetInstanceIdsInAllContexts(
		IEnumerable<ProductInstanceId> instanceIds, IRepositoryReadAccess readAccess,
		ObjectAccessStrategy accessStrategy = ObjectAccessStrategy.Any)
	{
		Guard.ThrowIf.Argument.IsNull(instanceIds);
		Guard.ThrowIf.Argument.IsNull(readAccess);

		// The set merges ids reached by several paths, and the input ids themselves are part of
		// the result.
		var result = new HashSet<ProductInstanceId>();

		// Grouping by top model lets each model's product be looked up once per group rather than
		// once per id.
		var groupedByModelIdInstanceIds = instanceIds
			.GroupBy(instanceId => instanceId.TopObjectId.ModelId);

		foreach (var sameModelInstances in groupedByModelIdInstanceIds)
		{
			List<ProductInstanceId> productInstanceIdsOfCurrentModel = sameModelInstances.ToList();
			result.AddRange(productInstanceIdsOfCurrentModel);

			ModelId initialModelId = sameModelInstances.Key;
			// ProcessModel gets a fresh visited set on each call, so a model reachable from two
			// input groups is expanded once per group. The duplicate ids merge in the result.
			ProcessModel(readAccess, initialModelId, productInstanceIdsOfCurrentModel, accessStrategy, result);
		}

		return result;
	}

	/// <inheritdoc />
	public IEnumerable<ProductInstanceId> GetTopLevelProductInstancesAffectedByFamily(FamilyId familyId,
		IRepositoryReadAccess readAccess,
		ObjectAccessStrategy accessStrategy = ObjectAccessStrategy.Any)
	{
		Guard.ThrowIf.Argument.IsNull(readAccess);
		// It is an instance level family with a context, so its bottom product instance is the only one affected
		if (!familyId.IsContextEmpty)
		{
			// A family with a context belongs to one placed instance, so that bottom instance is
			// returned without any repository lookup.
			return new[] { familyId.GetBottomInstanceId() };
		}

		// A family with an empty context is keyed by its product's model id.
		if (!readAccess.TryGetProduct(familyId.ModelId, out IReadOnlyProduct? product, ObjectAccessStrategy.Available))
		{
			// The product has been deleted, so no instances are affected.
			return Array.Empty<ProductInstanceId>();
		}

		// The mapping to ids is deferred, so the backward-reference query runs only when the
		// caller enumerates.
		return GetTopLevelBackwardReferences(product, readAccess, accessStrategy).Select(x => x.Id);
	}

	/// <inheritdoc />
	public bool TryGetProductAffectedByFamily(IReadOnlyFamily family,
		[MaybeNullWhen(false)]
		out IReadOnlyProduct product)
	{
		Guard.ThrowIf.Argument.IsNull(family);
		// Products list their families in this field, so the backward reference leads from the
		// family to the product that owns it.
		return TryGetObjectAffectedByFamily(family, ProductDataFieldIds.Families, out product);
	}

	/// <inheritdoc />
	public bool TryGetViewAffectedByFamily(IReadOnlyFamily family,
		[MaybeNullWhen(false)]
		out IReadOnlyProductView view)
	{
		Guard.ThrowIf.Argument.IsNull(family);
		// Same lookup as for products, but through the field where views list their families.
		return TryGetObjectAffectedByFamily(family, ProductViewDataFieldIds.Families, out view);
	}


	/// <summary>
	/// Depth-first over a stack of (model, ids whose top lies in that model). Each model's product
	/// is asked for its user instances, and every user's context is prefixed onto all the ids.
	/// Results are kept only if they resolve to an existing instance whose product is not already
	/// on the context path. They are then added to the result and pushed, grouped by their new top
	/// model. The visited set lets each model expand only once, with the ids of its first visit,
	/// and later batches for that model are dropped.
	/// </summary>
	private void ProcessModel(IRepositoryReadAccess readAccess, ModelId initialModelId,
		IReadOnlyList<ProductInstanceId> idsOfCurrentModel,
		ObjectAccessStrategy accessStrategy,
		HashSet<ProductInstanceId> result)
	{
		HashSet<ModelId> processedModels = new();
		Stack<(ModelId ModelId, IReadOnlyList<ProductInstanceId>)>
			stack = new();
		stack.Push((initialModelId, idsOfCurrentModel));
		while (stack.Count != 0)
		{
			var x = stack.Pop();
			ModelId currentModelId = x.ModelId;
			IReadOnlyList<ProductInstanceId> ids = x.Item2;

			// If the model id is already processed, we can skip it.
			// If the product is not found, it means soft-deleted, doesn't need to update it.
			if (processedModels.Add(currentModelId)
			    && readAccess.TryGetProduct(
				    currentModelId,
				    out IReadOnlyProduct? product,
				    ObjectAccessStrategy.Available))
			{
				// For example, ids [a, b] in model M, with M's product used by instances u1 and
				// u2, give four candidates: a and b, each under u1 and under u2.
				IEnumerable<ProductInstanceId> idsWithProductContextInBackwards = GetTopLevelBackwardReferences(
						product,
						readAccess,
						accessStrategy)
					.SelectMany(p => p.AppendContextToAllIds(ids));

				List<ProductInstanceId> affectedIds = new();
				foreach (ProductInstanceId productId in idsWithProductContextInBackwards)
				{
					// The boolean result says whether the extended id resolves, and the instance
					// is read only when it does.
					var productInstance = readAccess.TryGetProductInstance(productId, out IReadOnlyProductInstance? instance);

					if (productInstance
					    && !(ContextContainsModelIdAsProductHas(productId.ContextId.RootPathId, instance!)))
					{
						// If the product contains itself, it is from the visual function and shouldn't be considered.
						affectedIds.Add(productId);
					}

				}
				// Accepted ids enter the result before they are pushed, so deeper levels add to
				// the same set.
				result.AddRange(affectedIds);
				foreach (var affected in affectedIds.GroupBy(id => id.TopObjectId.ModelId))
				{
					// Each group becomes the next frame, so expansion continues from the model
					// that now sits at the top of those ids.
					stack.Push((affected.Key, affected.ToList()));
				}
			}
		}
	}


	/// <summary>
	/// Walks the context path backward and returns true as soon as any entry's model id equals the
	/// instance's product id. An empty path gives false.
	/// </summary>
	private static bool ContextContainsModelIdAsProductHas(in ContextPath context,
		IReadOnlyProductInstance productInstance)
	{
		foreach (var productInContext in context.Backward())
		{
			if (productInContext.ModelId.Equals(productInstance.Product.ProductId))
			{
				return true;
			}
		}

		return false;
	}


	/// <summary>
	/// Mimics SingleOrDefault over the objects that reference the family through the given field.
	/// No match returns false, one match returns it, and a second match throws.
	/// </summary>
	private static bool TryGetObjectAffectedByFamily<T>(
		IReadOnlyFamily family,
		DataReferenceCollectionFieldId fieldId,
		[MaybeNullWhen(false)]
		out T @object)
		where T : class, IReadOnlyRepositoryObject
	{
		// Only families with an empty context can be listed directly by a product or view.
		if (!family.Id.IsContextEmpty)
		{
			// object (product/view) can't be directly affected by family instance
			@object = null;
			return false;
		}

		IEnumerable<T> backwardReferences =
			family.GetObjectReflection()
				.GetReadOnlyBackwardReferences<T>(fieldId);

		// A null start distinguishes having seen no reference from having seen one.
		T? singleReference = null;
		foreach (T backwardReference in backwardReferences)
		{
			if (singleReference == null)
			{
				singleReference = backwardReference;
			}
			else
			{
				throw new ArgumentException("Sequence contains more than one matching element");
			}
		}

		@object = singleReference;
		// The out value is null exactly when false is returned, which matches the
		// MaybeNullWhen(false) contract.
		return singleReference != null;
	}
}
