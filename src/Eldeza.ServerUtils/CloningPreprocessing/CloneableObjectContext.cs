/*
 * Tracks one clone candidate: its source object, the optional transformation it was added with,
 * the set of objects it depends on, and a settable CanBeCloned flag that starts false.
 */
using Eldeza.ModelsRepository.Objects;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.ServerUtils.CloningPreprocessing;

internal sealed class CloneableObjectContext {
    /// <summary>
    /// A set, so adding the same dependency twice keeps one entry.
    /// </summary>
    private readonly HashSet<IReadOnlyRepositoryObject> _dependencies = new HashSet<IReadOnlyRepositoryObject>();

    private bool _isMarkedAsIndependent;
    public IReadOnlyRepositoryObject SourceToClone { get; }
    public ReadOnlySet<IReadOnlyRepositoryObject> Dependencies => _dependencies;
    public TransformationMatrix? Transformation { get; }
    public bool CanBeCloned { get; set; } = false;

    public CloneableObjectContext(IReadOnlyRepositoryObject sourceToClone, TransformationMatrix? transformation) {
        Guard.ThrowIf.Argument.IsNull(sourceToClone);
        SourceToClone = sourceToClone;
        Transformation = transformation;
    }

    /// <summary>
    /// Independence is permanent: dependencies are dropped and every later AddDependency is
    /// ignored.
    /// </summary>
    public void MarkAsIndependent() {
        _isMarkedAsIndependent = true;
        _dependencies.Clear();
    }

    public void AddDependency(IReadOnlyRepositoryObject dependency) {
        Guard.ThrowIf.Argument.IsNull(dependency);

        if (!_isMarkedAsIndependent)
            _dependencies.Add(dependency);
    }

    /// <summary>
    /// A null argument is always accepted; any other value must equal the stored transformation, or
    /// the invariant check throws.
    /// </summary>
    public void ValidateTransformation(TransformationMatrix? transformation) {
        if (transformation is null)
            return;

        Guard.ThrowIf.Invariant.Failed(transformation.Equals(Transformation), "Different transformations set for one clone source");
    }
}
