using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Cloning;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ServerUtils.Cloning;

namespace Eldeza.ServerUtils.CloningPreprocessing;

/// <summary>
/// Holds the cloneable objects, keyed by source object, together with the instance values to clone
/// and their dependencies.
/// </summary>
internal sealed class CloneDependencyGraph : ICloneableObjectChecker {
    private readonly ConstantDictionary<IReadOnlyRepositoryObject, CloneableObjectContext> _cloneableRepositoryObject;
    private readonly ConstantList<InstanceValuesToCloneWithDependency> _instanceValuesWithDependencies;

    internal CloneDependencyGraph(ConstantDictionary<IReadOnlyRepositoryObject, CloneableObjectContext> cloneableRepositoryObject, ConstantList<InstanceValuesToCloneWithDependency> instanceValuesWithDependencies) {

        // Default-initialized constant collections report IsValid as false and are rejected here.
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
}

/// <summary>
/// Preprocessor output: the objects that can be cloned, with their transformations, and the
/// instance values to clone alongside them.
/// </summary>
internal readonly record struct ClonePreprocessingResult(ConstantList<CloneSourceWithTransformation> CloneableObjects, ConstantList<InstanceValuesToClone> CloneableInstanceValues);
