using System.Collections.Immutable;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Combines the families of an instance's product with the families attached directly to the
/// instance. Product families are added first, so a family facade present in both keeps the
/// product's families.
/// </summary>
public sealed class ConcurrentFamiliesForProductInstanceProvider : IConcurrentFamiliesForProductInstanceProvider
{
	private readonly IDependency<IConcurrentAllFamiliesIdsOfProductProvider> _productFamiliesDependency;
	private readonly IDependency<IConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider> _attachedFamiliesDependency;
	private readonly IDependency<IConcurrentProductOfInstanceProvider> _productProviderDependency;
	private readonly ProductInstanceFamiliesChangesJournal _familiesChangesJournal;
	/// <summary>
	/// Caches the product of each instance once it is resolved. An entry is removed when the
	/// product of its instance changes, so the next build looks the product up again.
	/// </summary>
	private readonly PrimitiveConcurrentDictionary<ProductInstanceId, ModelId> _productByInstance = new PrimitiveConcurrentDictionary<ProductInstanceId, ModelId>();
	/// <summary>
	/// Reverse index of the cache above, used to find the instances to invalidate when a product's
	/// families change.
	/// </summary>
	private readonly PrimitiveConcurrentDictionary<ModelId, ConcurrentHashSet<ProductInstanceId>> _instancesByProduct = new PrimitiveConcurrentDictionary<ModelId, ConcurrentHashSet<ProductInstanceId>>();
	/// <summary>
	/// The built instances by their data object without its generated part, which the product
	/// lookup ignores as well; used to find the instances to invalidate when the product of an
	/// instance resolves or changes.
	/// </summary>
	private readonly PrimitiveConcurrentDictionary<RepositoryObjectId, ConcurrentHashSet<ProductInstanceId>> _instancesByDataObject = new PrimitiveConcurrentDictionary<RepositoryObjectId, ConcurrentHashSet<ProductInstanceId>>();

	public ConcurrentFamiliesForProductInstanceProvider(IDependency<IConcurrentAllFamiliesIdsOfProductProvider> productFamiliesDependency, IDependency<IConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider> attachedFamiliesDependency, IDependency<IConcurrentProductOfInstanceProvider> productProviderDependency, ProductInstanceFamiliesChangesJournal familiesChangesJournal)
	{
		Guard.ThrowIf.Argument.IsNull(productFamiliesDependency, "productFamiliesDependency");
		Guard.ThrowIf.Argument.IsNull(attachedFamiliesDependency, "attachedFamiliesDependency");
		Guard.ThrowIf.Argument.IsNull(productProviderDependency, "productProviderDependency");
		Guard.ThrowIf.Argument.IsNull(familiesChangesJournal, "familiesChangesJournal");
		_productFamiliesDependency = productFamiliesDependency;
		_attachedFamiliesDependency = attachedFamiliesDependency;
		_productProviderDependency = productProviderDependency;
		_familiesChangesJournal = familiesChangesJournal;
	}

	public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<ProductInstanceId> invalidator)
	{
		Guard.ThrowIf.Argument.IsNull(changedInputsProvider, "changedInputsProvider");
		Guard.ThrowIf.Argument.IsNull(invalidator, "invalidator");
		// The journal only holds the product-family changes of the current invalidation pass.
		_familiesChangesJournal.ClearProductFamiliesChanges();
		foreach (ModelId product in changedInputsProvider.GetChangedInputs(_productFamiliesDependency))
		{
			// A product with no resolved instances has no outputs to invalidate.
			if (!_instancesByProduct.TryGetValue(product, out ConcurrentHashSet<ProductInstanceId> instances))
			{
				continue;
			}
			foreach (ProductInstanceId item in instances)
			{
				invalidator.InvalidateOutput(item);
				_familiesChangesJournal.RecordProductFamiliesChange(item);
			}
		}
		foreach (RepositoryObjectId instance in changedInputsProvider.GetChangedInputs(_productProviderDependency))
		{
			if (!_instancesByDataObject.TryGetValue(instance.WithoutGeneratedId(), out ConcurrentHashSet<ProductInstanceId> instances))
			{
				continue;
			}
			foreach (ProductInstanceId item in instances)
			{
				// The cached product is dropped, so the rebuild takes the instance's new product.
				if (_productByInstance.TryRemove(item, out ModelId product) && _instancesByProduct.TryGetValue(product, out ConcurrentHashSet<ProductInstanceId> instancesOfProduct))
				{
					instancesOfProduct.TryRemove(item);
				}
				invalidator.InvalidateOutput(item);
				_familiesChangesJournal.RecordProductFamiliesChange(item);
			}
		}
		IReadOnlyCollection<ProductInstanceId> changedInputs = changedInputsProvider.GetChangedInputs(_attachedFamiliesDependency);
		// Attached-family changes are keyed by instance already, so they need no mapping through
		// the product cache.
		invalidator.InvalidateOutputs(changedInputs);
	}

	public FamiliesInElementDictionary BuildData(ProductInstanceId element, Optional<FamiliesInElementDictionary> currentResult, IDependenciesEvaluator evaluator)
	{
		Guard.ThrowIf.Argument.IsNull(evaluator, "evaluator");
		// The product is looked up through the evaluator only once per instance; later calls reuse
		// the cached model id until the product of the instance changes.
		if (!_productByInstance.TryGetValue(element, out ModelId value))
		{
			// Recorded before the lookup, so a product that resolves or changes later reaches this
			// instance.
			_instancesByDataObject.GetOrAdd(element.DataObjectId.WithoutGeneratedId(), (RepositoryObjectId _) => new ConcurrentHashSet<ProductInstanceId>()).TryAdd(element);
			Optional<RepositoryObjectId> optional = evaluator.GetData(_productProviderDependency, element.DataObjectId);
			if (!optional.HasValue)
			{
				// An instance whose product cannot be resolved gets no families, and no product is
				// cached for it, so the lookup is tried again when its product resolves.
				return FamiliesInElementDictionary.Empty;
			}
			value = optional.Value.ModelId;
			_productByInstance.TryAdd(element, value);
			// Both maps are filled so that later product changes can reach this instance.
			_instancesByProduct.GetOrAdd(value, (ModelId _) => new ConcurrentHashSet<ProductInstanceId>()).TryAdd(element);
		}
		ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection> data = evaluator.GetData(_productFamiliesDependency, value);
		InstanceContextId context = element.ToContextId();
		FamiliesInElementDictionary.Builder builder = new FamiliesInElementDictionary.Builder(data.Count);
		foreach (var (key, value2) in data)
		{
			builder.Add(key, value2.WithContext(context));
		}
		foreach (var (key2, value3) in evaluator.GetData(_attachedFamiliesDependency, element))
		{
			// On a duplicate facade the product entry wins and the attached entry is dropped.
			if (!builder.ContainsKey(key2))
			{
				builder.Add(key2, value3.WithContext(context));
			}
		}
		return builder.Build();
	}

	public void AskForPrefetch(ProductInstanceId input, IPrefetcher evaluator)
	{
		Guard.ThrowIf.Argument.IsNull(evaluator, "evaluator");
		// The product dependency is prefetched only when the product is already known. Otherwise
		// only the product lookup can be prefetched.
		if (_productByInstance.TryGetValue(input, out ModelId value))
		{
			evaluator.AskForPrefetch(_productFamiliesDependency, value);
		}
		else
		{
			evaluator.AskForPrefetch(_productProviderDependency, input.DataObjectId);
		}
		evaluator.AskForPrefetch(_attachedFamiliesDependency, input);
	}
}
