/*
 * Attaches one shared CadDbObjectReactor to the objects of a CAD database and detaches it again.
 * The provider decides which objects qualify, both when a whole database is walked and when a
 * single new object is offered. Each add or remove first goes through the environment's
 * DbObjectReactorRegister, and only then informs the inner reactors through the matching
 * ThisReactorWas... call. Databases are tracked by id in a dictionary that must be empty again at
 * disposal.
 */
using System.Collections.Generic;
using Eldeza.CadPlatform.Reactors.ObjectReactors;

using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Scaffolding;
using Prisarix.Extensions;

namespace Eldeza.CadPlatform.Implementation.Reactors.ObjectReactors;

internal abstract class ConcurrentCadDbObjectReactorManager<TObservedObject, TObservableObjectsProvider> :
	ConcurrentDisposable,
	IConcurrentCadDbObjectReactorManager
	where TObservedObject : class, ICadDbObjectReadOnly
	where TObservableObjectsProvider : IDbObjectReactorObservableObjectsProvider<TObservedObject>
{
	/// <summary>
	/// One instance serves every object this manager observes, so adds and removes refer to the
	/// same reactor object.
	/// </summary>
	private readonly CadDbObjectReactor<TObservedObject> _reactor;
	private readonly TObservableObjectsProvider _observableObjectsProvider;
	/// <summary>
	/// Holds one entry per database from AddReactorForObjectsInDatabase until
	/// RemoveReactorForObjectsInDatabase; the value is set to 0 on add.
	/// </summary>
	private readonly Dictionary<CadDatabaseId, int> _registeredReactorsCounters = new();

	protected ConcurrentCadDbObjectReactorManager(
		IConcurrentCadEnvironmentFactory          cadEnvironmentFactory,
		IReadOnlyList<IDbObjectReactor<TObservedObject>> objectReactors,
		TObservableObjectsProvider                observableObjectsProvider)
	{
		Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory, nameof(cadEnvironmentFactory));
		Guard.ThrowIf.Argument.IsNull(objectReactors, nameof(objectReactors));
		Guard.ThrowIf.Argument.IsNull(observableObjectsProvider, nameof(observableObjectsProvider));

		_reactor = new CadDbObjectReactor<TObservedObject>(objectReactors, cadEnvironmentFactory);
		_observableObjectsProvider = observableObjectsProvider;
	}

	public void TryAddReactorForCreatedObject(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly observedObject)
	{
		// Opens a dispose-blocker scope from ConcurrentDisposable before any argument check and
		// holds it until the method returns.
		using var scope = BeginDisposeBlockerScopeOrThrow();

		Guard.ThrowIf.Argument.IsNull(database, nameof(database));
		Guard.ThrowIf.Argument.IsNull(observedObject, nameof(observedObject));
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

		// An object of another type, or one the provider does not accept, is skipped without
		// error. This path does not require a database entry.
		if (observedObject is not TObservedObject tObservedObject ||
		    !_observableObjectsProvider.IsObjectAssumingSubscription(cadEnvironment, database, tObservedObject))
			return;

		AddReactorForCreatedObject(cadEnvironment, tObservedObject);
	}

	public void AddReactorForObjectsInDatabase(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database)
	{
		using var _ = BeginDisposeBlockerScopeOrThrow();

		Guard.ThrowIf.Argument.IsNull(database, nameof(database));
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

		// Dictionary.Add throws on an existing key, so adding the same database twice without
		// removing it in between fails before any object is touched.
		_registeredReactorsCounters.Add(database.Id, 0);

		_observableObjectsProvider.ForeachObjectAssumingSubscription(cadEnvironment, database, AddReactorForExistingObject);
	}

	public void RemoveReactorForObjectsInDatabase(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database)
	{
		using var scope = BeginDisposeBlockerScopeOrThrow();

		Guard.ThrowIf.Argument.IsNull(database, nameof(database));
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

		_observableObjectsProvider.ForeachObjectAssumingSubscription(cadEnvironment, database, RemoveReactor);

		// Runs after every qualifying object has been detached; the result of the dictionary
		// removal then goes to an invariant guard.
		Guard.ThrowIf.Invariant.Failed(_registeredReactorsCounters.Remove(database.Id, out _), "Registered reactors counter cannot not be removed");
	}

	protected override void FreeManagedResources()
	{
		// Every database that was added must have been removed before disposal; a leftover entry
		// is checked here as an invariant.
		Guard.ThrowIf.Invariant.Failed(_registeredReactorsCounters.IsEmpty(), "Registered reactors counters are not empty");
	}

	private void AddReactorForExistingObject(CadEnvironment cadEnvironment, TObservedObject observedObject)
	{
		cadEnvironment.DbObjectReactorRegister.AddReactor(observedObject, _reactor);

		_reactor.ThisReactorWasAddedForExistingObject(cadEnvironment, observedObject);
	}

	private void AddReactorForCreatedObject(CadEnvironment cadEnvironment, TObservedObject observedObject)
	{
		cadEnvironment.DbObjectReactorRegister.AddReactor(observedObject, _reactor);

		_reactor.ThisReactorWasAddedForCreatedObject(cadEnvironment, observedObject);
	}

	private void RemoveReactor(CadEnvironment cadEnvironment, TObservedObject observedObject)
	{
		cadEnvironment.DbObjectReactorRegister.RemoveReactor(observedObject, _reactor);

		_reactor.ThisReactorWasRemovedForObject(cadEnvironment, observedObject);
	}
}
