/*
 * Decides which objects in a clone dependency graph may be cloned. Each object's CanBeCloned flag
 * is computed on its first query, or for all objects at once. Validation walks dependencies
 * depth-first, so every dependency is validated before the objects that depend on it. A dependency
 * cycle raises InvalidOperationException. The two sets persist across calls, so each object is
 * validated at most once per instance.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;
using Eldeza.EventBroker;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ServerUtils.CloningPreprocessing;

internal sealed partial class CloneCandidates : ICloneCandidates
{
	/// <summary>
	/// Objects whose validation has started. They are never removed, which is what prevents a
	/// second validation of the same object.
	/// </summary>
	private readonly HashSet<IReadOnlyRepositoryObject> _visited = [];
	/// <summary>
	/// Objects that have been entered but not yet validated. Meeting one of them again before its
	/// post-phase pop means a dependency chain led back to it.
	/// </summary>
	private readonly HashSet<IReadOnlyRepositoryObject> _processing = [];
	private readonly ConstantDictionary<DataTypeId, IConcurrentCloneSourceValidator> _validators;
	private readonly IConcurrentEventPublisher _eventPublisher;
	private readonly CloneDependencyGraph _dependencyGraph;
	private readonly IReadOnlyProduct _destinationProduct;
	private readonly ViewsCloningContext _viewsCloningContext;
	private readonly IRepositoryReadAccess _connection;

	public CloneCandidates(
		ConstantDictionary<DataTypeId, IConcurrentCloneSourceValidator> validators,
		IConcurrentEventPublisher eventPublisher,
		CloneDependencyGraph dependencyGraph,
		IReadOnlyProduct destinationProduct,
		ViewsCloningContext viewsCloningContext,
		IRepositoryReadAccess connection)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(validators.IsValid);
		Guard.ThrowIf.Argument.IsNull(eventPublisher);
		Guard.ThrowIf.Argument.IsNull(dependencyGraph);
		Guard.ThrowIf.Argument.IsNull(destinationProduct);
		Guard.ThrowIf.Argument.IsNull(viewsCloningContext);
		Guard.ThrowIf.Argument.IsNull(connection);

		_validators = validators;
		_eventPublisher = eventPublisher;
		this._dependencyGraph = dependencyGraph;
		this._destinationProduct = destinationProduct;
		this._viewsCloningContext = viewsCloningContext;
		_connection = connection;
	}

	public bool Contains(IReadOnlyRepositoryObject repositoryObject)
	{
		Guard.ThrowIf.Argument.IsNull(repositoryObject);

		return _dependencyGraph.TryGetCloneableObject(repositoryObject, out _);
	}

	/// <summary>
	/// Objects outside the graph return false. Otherwise the flag is computed on demand, with the
	/// object's dependencies validated first.
	/// </summary>
	public bool CanBeCloned(IReadOnlyRepositoryObject repositoryObject)
	{
		Guard.ThrowIf.Argument.IsNull(repositoryObject);

		if(!_dependencyGraph.TryGetCloneableObject(repositoryObject, out var cloneableObject))
		{
			return false;
		}

		EnsureValidated(cloneableObject);
		return cloneableObject.CanBeCloned;
	}

	/// <summary>
	/// Skips objects already reached by an earlier traversal, so after this call every object in
	/// the graph has its flag set.
	/// </summary>
	public void ValidateAll()
	{
		foreach(var cloneableObject in _dependencyGraph.GetCloneableObjects())
		{
			if(!_visited.Contains(cloneableObject.SourceToClone))
			{
				ValidateInTopologicalOrder(cloneableObject);
			}
		}
	}

	private void EnsureValidated(CloneableObjectContext cloneableObject)
	{
		// A query made while this object's own validation is still under way cannot be answered,
		// so it is reported as a cycle.
		if(_processing.Contains(cloneableObject.SourceToClone))
		{
			throw CyclicDependency(cloneableObject);
		}

		if(!_visited.Contains(cloneableObject.SourceToClone))
		{
			ValidateInTopologicalOrder(cloneableObject);
		}
	}

	private void ValidateInTopologicalOrder(CloneableObjectContext targetCloneableObject)
	{
		// Iterative post-order walk. Each object is pushed twice: first to expand its
		// dependencies, then with PostActionPhase true so it is validated after all of them.
		Stack<(CloneableObjectContext Object, bool PostActionPhase)> workStack = [];
		workStack.Push((targetCloneableObject, false));
		while(workStack.Count > 0)
		{
			var (cloneableObject, postActionPhase) = workStack.Pop();
			if(postActionPhase)
			{
				ValidateObject(cloneableObject);
				_processing.Remove(cloneableObject.SourceToClone);
				continue;
			}

			if(_processing.Contains(cloneableObject.SourceToClone))
			{
				throw CyclicDependency(cloneableObject);
			}

			// Shared dependencies can push the same object more than once. Only the first pop
			// expands it; later pops are ignored.
			if(_visited.Add(cloneableObject.SourceToClone))
			{
				_processing.Add(cloneableObject.SourceToClone);
				workStack.Push((cloneableObject, true));
				foreach(var dependency in cloneableObject.Dependencies)
				{
					// Dependencies that are not in the graph are not traversed, and
					// HasCloneableDependency treats them as not cloneable.
					if(_dependencyGraph.TryGetCloneableObject(dependency, out var dependencyObject))
					{
						workStack.Push((dependencyObject, false));
					}
				}
			}
		}
	}

	private void ValidateObject(CloneableObjectContext cloneableObject)
	{
		// Example: dependencies {X, Y}, where X is outside the graph and Y is cloneable, give true
		// if the validator passes. If Y is not cloneable either, the result is false.
		cloneableObject.CanBeCloned =
			PassesValidator(cloneableObject)
			&& (cloneableObject.Dependencies.Count is 0 || HasCloneableDependency(cloneableObject));
	}

	private bool HasCloneableDependency(CloneableObjectContext cloneableObject)
	{
		foreach(var dependency in cloneableObject.Dependencies)
		{
			if(_dependencyGraph.TryGetCloneableObject(dependency, out var dependencyObject)
				&& dependencyObject.CanBeCloned)
			{
				return true;
			}
		}

		return false;
	}

	private static InvalidOperationException CyclicDependency(CloneableObjectContext cloneableObject)
	{
		return new($"Cyclic dependency detected: {cloneableObject}");
	}
}
