/*
 * Adapts low-level CAD object notifications to a list of typed reactors. Each callback checks its
 * arguments and returns early when there are no reactors. Otherwise it casts the object to
 * TObservedObject and calls the same-named method on every reactor in list order. All callbacks
 * except the three ThisReactorWas... methods wrap the incoming environment through the concurrent
 * environment factory once per call and give that one result to every reactor. The
 * ThisReactorWas... methods are called by the manager around registration and pass the received
 * environment straight through.
 */
#region Usings

using Eldeza.CadPlatform.Reactors.ObjectReactors;

using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

using System.Collections.Generic;

using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

#endregion

namespace Eldeza.CadPlatform.Implementation.Reactors.ObjectReactors;

/// <summary>
/// The object casts are direct casts rather than 'as' tests. So when at least one reactor is
/// present, an object that is not a TObservedObject throws at the cast instead of being skipped.
/// </summary>
internal sealed class CadDbObjectReactor<TObservedObject> : ICadDbObjectReactor
	where TObservedObject : class, ICadDbObjectReadOnly
{
	/// <summary>
	/// Set once in the constructor. List order is dispatch order, so an earlier reactor sees each
	/// event before a later one does.
	/// </summary>
	private readonly IReadOnlyList<IDbObjectReactor<TObservedObject>> _objectReactors;
	/// <summary>
	/// Used in every event callback except the ThisReactorWas... ones to turn the incoming
	/// environment into the one handed to reactors.
	/// </summary>
	private readonly IConcurrentCadEnvironmentFactory                  _cadEnvironmentFactory;

	public CadDbObjectReactor(
		IReadOnlyList<IDbObjectReactor<TObservedObject>> objectReactors,
		IConcurrentCadEnvironmentFactory                 cadEnvironmentFactory)
	{
		// A null list is rejected, but an empty list is accepted; with it, every callback does
		// only its argument checks and an early return.
		Guard.ThrowIf.Argument.IsNull(objectReactors, nameof(objectReactors));
		Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory, nameof(cadEnvironmentFactory));

		_objectReactors        = objectReactors;
		_cadEnvironmentFactory = cadEnvironmentFactory;
	}

	#region Implementation of ICadDbObjectReactor

	public void Cancelled(Prisarix.CadInterop.CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject)
	{
		// The struct environment is checked through its IsInitialized flag, since a struct cannot
		// be null. In the event callbacks this check runs before the object check.
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		// Returning here, before the cast and the factory call, means that with zero reactors an
		// object of another type never fails the cast and no environment is created.
		if (_objectReactors.IsEmpty())
			return;

		var observedDbObject = (TObservedObject)dbObject;
		// Created once and shared, so with three reactors a single Create call serves all three.
		var eldezaCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);

		// A reactor that throws ends the loop, so the reactors after it are not called for this
		// event.
		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.Cancelled(eldezaCadEnvironment, observedDbObject);
	}

	public void Copied(Prisarix.CadInterop.CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject, ICadDbObjectReadOnly newObject)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
		Guard.ThrowIf.Argument.IsNull(newObject, nameof(newObject));

		if (_objectReactors.IsEmpty())
			return;

		// Both the source and the copy must be TObservedObject; either cast failing throws before
		// any reactor runs.
		var observedDbObject = (TObservedObject)dbObject;
		var newObservedObject = (TObservedObject)newObject;
		var eldezaCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.Copied(eldezaCadEnvironment, observedDbObject, newObservedObject);
	}

	/// <summary>
	/// The erased flag is forwarded unchanged to every reactor and does not pick a path here.
	/// </summary>
	public void Erased(Prisarix.CadInterop.CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject, bool erased)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		if (_objectReactors.IsEmpty())
			return;

		var observedDbObject = (TObservedObject)dbObject;
		var eldezaCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.Erased(eldezaCadEnvironment, observedDbObject, erased);
	}

	public void Goodbye(Prisarix.CadInterop.CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		if (_objectReactors.IsEmpty())
			return;

		var observedDbObject = (TObservedObject)dbObject;
		var eldezaCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.Goodbye(eldezaCadEnvironment, observedDbObject);
	}

	public void OpenedForModify(Prisarix.CadInterop.CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		if (_objectReactors.IsEmpty())
			return;

		var observedDbObject = (TObservedObject)dbObject;
		var eldezaCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.OpenedForModify(eldezaCadEnvironment, observedDbObject);
	}

	public void Modified(Prisarix.CadInterop.CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		if (_objectReactors.IsEmpty())
			return;

		var observedDbObject = (TObservedObject)dbObject;
		var eldezaCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.Modified(eldezaCadEnvironment, observedDbObject);
	}

	public void SubObjModified(Prisarix.CadInterop.CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		if (_objectReactors.IsEmpty())
			return;

		var observedDbObject = (TObservedObject)dbObject;
		var eldezaCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.SubObjModified(eldezaCadEnvironment, observedDbObject);
	}

	public void ModifyUndone(Prisarix.CadInterop.CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		if (_objectReactors.IsEmpty())
			return;

		var observedDbObject = (TObservedObject)dbObject;
		var eldezaCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.ModifyUndone(eldezaCadEnvironment, observedDbObject);
	}

	public void ModifiedXData(Prisarix.CadInterop.CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		if (_objectReactors.IsEmpty())
			return;

		var observedDbObject = (TObservedObject)dbObject;
		var eldezaCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.ModifiedXData(eldezaCadEnvironment, observedDbObject);
	}

	public void Unappended(Prisarix.CadInterop.CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		if (_objectReactors.IsEmpty())
			return;

		var observedDbObject = (TObservedObject)dbObject;
		var eldezaCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.Unappended(eldezaCadEnvironment, observedDbObject);
	}

	public void Reappended(Prisarix.CadInterop.CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

		if (_objectReactors.IsEmpty())
			return;

		var observedDbObject = (TObservedObject)dbObject;
		var eldezaCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.Reappended(eldezaCadEnvironment, observedDbObject);
	}

	/// <summary>
	/// Receives only an id, so there is no object to null-check or cast. The id is passed on as
	/// given, and only the environment is validated.
	/// </summary>
	public void ObjectClosed(Prisarix.CadInterop.CadEnvironment cadEnvironment, ObjectId id)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

		if (_objectReactors.IsEmpty())
			return;

		var eldezaCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.ObjectClosed(eldezaCadEnvironment, id);
	}

	#endregion

	/// <summary>
	/// Called by the manager right after it registers this reactor on an object that already
	/// existed. Unlike the event callbacks, it checks the object before the environment and does
	/// not go through the environment factory.
	/// </summary>
	public void ThisReactorWasAddedForExistingObject(
		CadEnvironment      cadEnvironment,
		ICadDbObjectReadOnly dbObject)
	{
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

		if (_objectReactors.IsEmpty())
			return;

		var observedDbObject = (TObservedObject)dbObject;

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.ThisReactorWasAddedForExistingObject(cadEnvironment, observedDbObject);
	}

	/// <summary>
	/// Same flow as the existing-object case, used when the reactor is attached to a newly created
	/// object.
	/// </summary>
	public void ThisReactorWasAddedForCreatedObject(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject)
	{
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

		if (_objectReactors.IsEmpty())
			return;

		var observedDbObject = (TObservedObject)dbObject;

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.ThisReactorWasAddedForCreatedObject(cadEnvironment, observedDbObject);
	}

	/// <summary>
	/// Called after the manager has taken this reactor off the object; with no inner reactors it
	/// returns right after the checks.
	/// </summary>
	public void ThisReactorWasRemovedForObject(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject)
	{
		Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

		if (_objectReactors.IsEmpty())
			return;

		var observedDbObject = (TObservedObject)dbObject;

		foreach (var reactor in _objectReactors.ToReadOnly())
			reactor.ThisReactorWasRemovedForObject(cadEnvironment, observedDbObject);
	}
}
