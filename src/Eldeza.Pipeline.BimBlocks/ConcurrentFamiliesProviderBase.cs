/*
 * Keeps, for each element, the families applied to it, grouped by facade, and updates them from
 * repository events instead of computing them on request. InvalidateInput reads the latest events
 * and looks for added or removed items in the product families field of objects of the target
 * type. For each such item it updates the stored families and invalidates the element. BuildData
 * then only returns the stored snapshot under a read lock. Subclasses map instance ids to their
 * key through ToId and hook in through OnInvalidationStarted, OnFamilyAddedOrRemoved and
 * InvalidateOutputInternal, called in that order during one invalidation.
 */
using System.Collections.Immutable;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Prisarix.Scaffolding;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.BimBlocks;

public abstract class ConcurrentFamiliesProviderBase<TId> : Disposable, IConcurrentCalculationBlock<TId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>, ICalculationBlock
{
	/// <summary>
	/// Holds the families of one element by facade in an immutable dictionary that is replaced on
	/// every change, so a dictionary handed out by ToImmutableDictionary is not altered by later
	/// adds or removals.
	/// </summary>
	private sealed class Families
	{
		private ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection> _innerDictionary = ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>.Empty;

		public void AddFamily(FamilyFacadeId facadeId, FamilyId familyId)
		{
			Guard.ThrowIf.Argument.IsNull(facadeId, "facadeId");
			// The first family of a facade starts from the empty collection, which creates the
			// facade's entry.
			if (!_innerDictionary.TryGetValue(facadeId, out FamiliesImmutableCollection value))
			{
				value = FamiliesImmutableCollection.Empty;
			}
			_innerDictionary = _innerDictionary.SetItem(facadeId, value.Add(familyId));
		}

		/// <summary>
		/// Removes the family from the first facade found holding it and reports that facade;
		/// returns false with a null facade when no facade holds it.
		/// </summary>
		public bool TryRemoveFamily(FamilyId familyId, [NotNullWhen(true)] out FamilyFacadeId? removedFacadeId)
		{
			foreach (var (facadeId, families) in _innerDictionary)
			{
				if (families.Contains(familyId))
				{
					FamiliesImmutableCollection remainingFamilies = families.Remove(familyId);
					// A facade left without families is dropped, so results never contain a facade
					// with an empty collection.
					if (remainingFamilies.IsEmpty())
					{
						_innerDictionary = _innerDictionary.Remove(facadeId);
					}
					else
					{
						_innerDictionary = _innerDictionary.SetItem(facadeId, remainingFamilies);
					}
					removedFacadeId = facadeId;
					return true;
				}
			}
			removedFacadeId = null;
			return false;
		}

		public ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection> ToImmutableDictionary()
		{
			return _innerDictionary;
		}
	}

	private readonly IDependency<IConcurrentRepoLastEventsProvider> _repoDependency;

	private readonly IDependency<IConcurrentFamilyIdProvider> _familyIdDependency;

	private readonly Type _targetType;

	/// <summary>
	/// An entry is created on the first added family and removed only through TryRemoveDataFor;
	/// removing its last family leaves an empty entry, so HasDataFor still returns true.
	/// </summary>
	private readonly Dictionary<TId, Families> _familiesInElement = new Dictionary<TId, Families>();

	private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

	protected abstract TId ToId(InstanceId id);

	protected ConcurrentFamiliesProviderBase(IDependency<IConcurrentRepoLastEventsProvider> repoDependency, IDependency<IConcurrentFamilyIdProvider> familyIdDependency, Type targetType)
	{
		Guard.ThrowIf.Argument.IsNull(targetType, "targetType");
		Guard.ThrowIf.Argument.IsNull(familyIdDependency, "familyIdDependency");
		Guard.ThrowIf.Argument.IsNull(repoDependency, "repoDependency");
		_repoDependency = repoDependency;
		_familyIdDependency = familyIdDependency;
		_targetType = targetType;
	}

	public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TId> invalidator)
	{
		Guard.ThrowIf.Argument.IsNull(invalidator, "invalidator");
		Guard.ThrowIf.Argument.IsNull(evaluator, "evaluator");
		Guard.ThrowIf.Argument.IsNull(changedInputsProvider, "changedInputsProvider");
		OnInvalidationStarted();
		// Lives for one invalidation pass, so several events for the same family data object query
		// the family id dependency once; a null facade is cached too and is not asked for again in
		// this pass.
		Dictionary<RepositoryObjectId, FamilyFacadeId> facadeIdByFamilyObject = new Dictionary<RepositoryObjectId, FamilyFacadeId>();
		IReadOnlyCollection<None> changedInputs = changedInputsProvider.GetChangedInputs(_repoDependency);
		foreach (None input in changedInputs)
		{
			foreach (RepositoryEvent item in evaluator.GetData(_repoDependency, input).ToReadOnly())
			{
				CheckIfReferenceCollectionFieldItemChanged(item, evaluator, invalidator, facadeIdByFamilyObject);
			}
		}
		// Runs after all events are applied, so the subclass sees the updated families.
		InvalidateOutputInternal(changedInputsProvider, evaluator, invalidator);
	}

	protected virtual void InvalidateOutputInternal(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TId> invalidator)
	{
	}

	protected virtual void OnInvalidationStarted()
	{
	}

	protected virtual void OnFamilyAddedOrRemoved(TId id, FamilyFacadeId facadeId)
	{
	}

	public ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection> BuildData(TId input, Optional<ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>> currentResult, IDependenciesEvaluator evaluator)
	{
		Guard.ThrowIf.Argument.IsNull(input, "input");
		using Eldeza.Utils.RwLockExtensions.ReadLockDisposable readLockDisposable = _lock.UsingReadLock();
		if (_familiesInElement.TryGetValue(input, out Families value))
		{
			return value.ToImmutableDictionary();
		}
		// An element with no recorded families yields an empty dictionary, not an error.
		return ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>.Empty;
	}

	/// <summary>
	/// BuildData reads no dependency, so there is nothing to prefetch.
	/// </summary>
	public void AskForPrefetch(TId input, IPrefetcher evaluator)
	{
	}

	protected void AddFamily(TId id, FamilyFacadeId facadeId, FamilyId familyId)
	{
		Guard.ThrowIf.Argument.IsNull(facadeId, "facadeId");
		Guard.ThrowIf.Argument.IsNull(id, "id");
		Families value;
		// The write lock covers only finding or creating the element's entry.
		using (Eldeza.Utils.RwLockExtensions.WriteLockDisposable writeLockDisposable = _lock.UsingWriteLock())
		{
			value = _familiesInElement.GetOrAdd(id, () => new Families());
		}
		value.AddFamily(facadeId, familyId);
	}

	protected bool HasDataFor(TId id)
	{
		Guard.ThrowIf.Argument.IsNull(id, "id");
		using Eldeza.Utils.RwLockExtensions.ReadLockDisposable readLockDisposable = _lock.UsingReadLock();
		return _familiesInElement.ContainsKey(id);
	}

	protected bool TryRemoveDataFor(TId id)
	{
		Guard.ThrowIf.Argument.IsNull(id, "id");
		using Eldeza.Utils.RwLockExtensions.WriteLockDisposable writeLockDisposable = _lock.UsingWriteLock();
		return _familiesInElement.Remove(id);
	}

	private bool TryRemoveFamily(TId id, FamilyId familyId, [NotNullWhen(true)] out FamilyFacadeId? removedFacadeId)
	{
		if (!_familiesInElement.TryGetValue(id, out Families value))
		{
			removedFacadeId = null;
			return false;
		}
		if (!value.TryRemoveFamily(familyId, out removedFacadeId))
		{
			return false;
		}
		return true;
	}

	private void CheckIfReferenceCollectionFieldItemChanged(RepositoryEvent repoEvent, IDependenciesEvaluator evaluator, IOutputInvalidator<TId> invalidator, Dictionary<RepositoryObjectId, FamilyFacadeId> facadeIdByFamilyObject)
	{
		// Only reference collection item changes can add or remove a family; all other events are
		// ignored.
		if (repoEvent.EventArgs is not ReferenceCollectionFieldItemChangedEventArgs referenceCollectionFieldItemChangedEventArgs)
		{
			return;
		}
		FamilyFacadeId? facadeId;
		bool isFamilyApplying = CheckIfFamilyApplying(referenceCollectionFieldItemChangedEventArgs, repoEvent.TargetType, evaluator, facadeIdByFamilyObject, out facadeId);
		if (isFamilyApplying)
		{
			// The element is invalidated only when its stored families actually changed.
			TId id = ToId(referenceCollectionFieldItemChangedEventArgs.ToObjectId);
			invalidator.InvalidateOutput(id);
			OnFamilyAddedOrRemoved(id, facadeId);
		}
	}

	private bool CheckIfFamilyApplying(ReferenceCollectionFieldItemChangedEventArgs eventArgs, Type targetType, IDependenciesEvaluator evaluator, Dictionary<RepositoryObjectId, FamilyFacadeId> facadeIdByFamilyObject, [NotNullWhen(true)] out FamilyFacadeId? facadeId)
	{
		facadeId = null;
		if (eventArgs.ToFieldId != ProductDataFieldIds.Families)
		{
			return false;
		}
		// The event's target type must be the block's target type or derive from it.
		if (!targetType.IsAssignableTo(_targetType))
		{
			return false;
		}
		FamilyId familyId = new FamilyId(eventArgs.ReferencedObjectId);
		// A removal needs no facade lookup because the facade comes from the stored families;
		// removing a family that was never stored returns false and invalidates nothing.
		if (eventArgs is ReferenceCollectionFieldItemRemovedEventArgs)
		{
			return TryRemoveFamily(ToId(eventArgs.ToObjectId), familyId, out facadeId);
		}
		if (eventArgs is not ReferenceCollectionFieldItemAddedEventArgs)
		{
			return false;
		}
		RepositoryObjectId dataObjectId = familyId.DataObjectId;
		if (!facadeIdByFamilyObject.TryGetValue(dataObjectId, out facadeId))
		{
			facadeId = evaluator.GetData(_familyIdDependency, dataObjectId);
			facadeIdByFamilyObject.Add(dataObjectId, facadeId);
		}
		// An added family whose facade cannot be resolved is not stored and does not invalidate
		// the element.
		if (facadeId == null)
		{
			return false;
		}
		AddFamily(ToId(eventArgs.ToObjectId), facadeId, familyId);
		return true;
	}

	protected override void FreeManagedResources()
	{
		base.FreeManagedResources();
		// The lock is disposed after the base cleanup.
		_lock.Dispose();
	}
}
