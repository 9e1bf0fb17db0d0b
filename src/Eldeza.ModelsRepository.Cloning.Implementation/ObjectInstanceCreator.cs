/*
 * Creates repository objects and root objects when only the interface Type is known at runtime. It
 * does this by closing ModelObjectCreator<> or ModelCreator<> over that Type through reflection.
 * The creator for each Type is kept in a concurrent dictionary, so later calls for the same Type
 * reuse it. Objects are built inside a given model. Root objects are built through a cloning
 * repository access, either empty or from an existing instance.
 */
using System.Collections.Concurrent;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;


namespace Eldeza.ModelsRepository.Cloning.Implementation;


[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ObjectInstanceCreator : IObjectInstanceCreator {

	/// <summary>
	/// Keyed by interface type; one entry per type requested so far.
	/// </summary>
	private readonly ConcurrentDictionary<Type, IModelObjectCreator> _objectCreators = new();
	private readonly ConcurrentDictionary<Type, IModelCreator> _modelCreators = new();





	public IReadWriteRepositoryObject CreateObject(IReadWriteRepositoryRootObject model, Type ifaceType) {
		Guard.ThrowIf.Argument.IsNull(ifaceType);
		Guard.ThrowIf.Argument.IsNull(model);

		return _objectCreators.GetOrAdd(ifaceType, NewObjectCreator(ifaceType)).NewObject(model);
	}

	public IReadWriteRepositoryObject CreateObject(IReadWriteRepositoryRootObject model, Type ifaceType, IReadOnlyRepositoryObject cloneFrom) {
		Guard.ThrowIf.Argument.IsNull(ifaceType);
		Guard.ThrowIf.Argument.IsNull(model);
		Guard.ThrowIf.Argument.IsNull(cloneFrom);

		// For a given type, the creator stored by the first GetOrAdd is the one used from then on.
		var creator = _objectCreators.GetOrAdd(ifaceType, NewObjectCreator(ifaceType));
		Guard.ThrowIf.Variable.IsNull(creator);
		return creator.NewObject(model, cloneFrom);
	}

	public IReadWriteRepositoryRootObject CreateRootObject(ICloningRepositoryAccess destinationRepositoryConnection, Type ifaceType) {
		Guard.ThrowIf.Argument.IsNull(ifaceType);
		Guard.ThrowIf.Argument.IsNull(destinationRepositoryConnection);

		return _modelCreators.GetOrAdd(ifaceType, NewModelCreator(ifaceType)).NewRootObject(destinationRepositoryConnection);
	}

	public IReadWriteRepositoryRootObject CreateRootObject(ICloningRepositoryAccess destinationRepositoryConnection, Type ifaceType, IReadOnlyRepositoryRootObject cloneFrom) {
		Guard.ThrowIf.Argument.IsNull(ifaceType);
		Guard.ThrowIf.Argument.IsNull(destinationRepositoryConnection);
		Guard.ThrowIf.Argument.IsNull(cloneFrom);

		var creator = _modelCreators.GetOrAdd(ifaceType, NewModelCreator(ifaceType));
		Guard.ThrowIf.Variable.IsNull(creator);
		return creator.NewRootObject(destinationRepositoryConnection, cloneFrom);
	}

	private IModelObjectCreator NewObjectCreator(Type ifaceType) {
		// Activator uses the parameterless constructor; a null result from the as-cast is caught
		// by the guard.
		var creator = Activator.CreateInstance(MakeGenericObjectCreator(ifaceType)) as IModelObjectCreator;
		Guard.ThrowIf.Variable.IsNull(creator);
		return creator;
	}

	private IModelCreator NewModelCreator(Type ifaceType) {
		var creator = Activator.CreateInstance(MakeGenericModelCreator(ifaceType)) as IModelCreator;
		Guard.ThrowIf.Variable.IsNull(creator);
		return creator;
	}

	private Type MakeGenericObjectCreator(Type ifaceType) {
		// MakeGenericType throws ArgumentException if the type is not a class implementing
		// IReadWriteRepositoryObject.
		return typeof(ModelObjectCreator<>).MakeGenericType(ifaceType);
	}

	private Type MakeGenericModelCreator(Type ifaceType) {
		// This one requires IReadWriteRepositoryRootObject instead.
		return typeof(ModelCreator<>).MakeGenericType(ifaceType);
	}
}
