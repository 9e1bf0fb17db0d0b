/*
 * Holds the outcome of clone preprocessing: a map from each candidate repository object to its
 * CloneableObjectContext, plus instance values that each depend on one object. Each context
 * carries a CanBeCloned flag, which this class only reads. The class answers per-object queries
 * and filters both collections down to what may be cloned. An instance value survives only when
 * the object it depends on is in the map and marked cloneable.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Cloning;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ServerUtils.Cloning;

namespace Eldeza.ServerUtils.CloningPreprocessing;

internal sealed class CloneDependencyGraph : ICloneableObjectChecker {
    private readonly ConstantDictionary<IReadOnlyRepositoryObject, CloneableObjectContext> _cloneableRepositoryObject;
    private readonly ConstantList<InstanceValuesToCloneWithDependency> _instanceValuesWithDependencies;

    internal CloneDependencyGraph(ConstantDictionary<IReadOnlyRepositoryObject, CloneableObjectContext> cloneableRepositoryObject, ConstantList<InstanceValuesToCloneWithDependency> instanceValuesWithDependencies) {

        // Rejects default-initialized collections, whose IsValid is false, so the graph always
        // wraps initialized collections.
        Guard.ThrowIf.Argument.IsStructNotInitialized(cloneableRepositoryObject.IsValid, nameof(cloneableRepositoryObject));
        Guard.ThrowIf.Argument.IsStructNotInitialized(instanceValuesWithDependencies.IsValid, nameof(instanceValuesWithDependencies));

        _cloneableRepositoryObject = cloneableRepositoryObject;
        _instanceValuesWithDependencies = instanceValuesWithDependencies;
    }

    /// <summary>
    /// An object outside the graph can't be cloned; one in it, as its validation decided.
    /// </summary>
    public bool CanBeCloned(IReadOnlyRepositoryObject targetObject)
    {
        Guard.ThrowIf.Argument.IsNull(targetObject);
        return _cloneableRepositoryObject.TryGetValue(targetObject, out var context) && context.CanBeCloned;
    }

    /// <summary>
    /// Unlike CanBeCloned, this succeeds for any object in the map whatever its flag, so callers
    /// can inspect rejected objects too.
    /// </summary>
    public bool TryGetCloneableObject(IReadOnlyRepositoryObject targetObject, [MaybeNullWhen(false)] out CloneableObjectContext context)
    {
        Guard.ThrowIf.Argument.IsNull(targetObject);
        return _cloneableRepositoryObject.TryGetValue(targetObject, out context);
    }

    /// <summary>
    /// Returns every context, cloneable or not.
    /// </summary>
    public IEnumerable<CloneableObjectContext> GetCloneableObjects() => _cloneableRepositoryObject.Values;

    /// <summary>
    /// The objects whose validation let them be cloned, each with the transformation it was added with.
    /// </summary>
    public ConstantList<CloneSourceWithTransformation> CollectCloneableObjects()
    {
        // The map size is the capacity, an upper bound on the result; the list's order is the
        // map's value order.
        var cloneableObjects = ConstantList.CreateBuilder<CloneSourceWithTransformation>(_cloneableRepositoryObject.Count);
        foreach (var context in _cloneableRepositoryObject.Values)
        {
            if (context.CanBeCloned)
                cloneableObjects.Add(new CloneSourceWithTransformation(context.SourceToClone, context.Transformation));
        }

        return cloneableObjects.MoveToConstant();
    }

    /// <summary>
    /// The instance values whose dependency can be cloned.
    /// </summary>
    public ConstantList<InstanceValuesToClone> CollectCloneableInstanceValues()
    {
        var instanceValues = ConstantList.CreateBuilder<InstanceValuesToClone>(_instanceValuesWithDependencies.Count);
        foreach (var (values, dependency) in _instanceValuesWithDependencies)
        {
            // A dependency absent from the map counts as not cloneable, so its values are dropped.
            if (CanBeCloned(dependency))
                instanceValues.Add(values);
        }

        return instanceValues.MoveToConstant();
    }
}

/// <summary>
/// Holds a list of cloneable objects with transformations and a list of cloneable instance values;
/// as a positional record struct it can be deconstructed into the two.
/// </summary>
internal readonly record struct ClonePreprocessingResult(ConstantList<CloneSourceWithTransformation> CloneableObjects, ConstantList<InstanceValuesToClone> CloneableInstanceValues);
