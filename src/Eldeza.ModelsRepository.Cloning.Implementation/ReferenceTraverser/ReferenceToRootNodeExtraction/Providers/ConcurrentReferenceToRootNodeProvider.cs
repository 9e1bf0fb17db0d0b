/*
 * Base class for providers that each handle one value type. ValueType reports T, and the untyped
 * ProvideNodes checks its arguments and casts the value to T before passing it to the typed
 * overload.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers;

internal abstract class ConcurrentReferenceToRootNodeProvider<T> : IConcurrentReferenceToRootNodeProvider
{

    public Type ValueType => typeof(T);

    /// <summary>
    /// This method is not an iterator, so null and type checks fail at call time, even when the
    /// derived overload is lazy.
    /// </summary>
    public IEnumerable<ReferenceToRootObjectNode> ProvideNodes(object value, IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObjectReflection reflection) {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(sourceObject);
        Guard.ThrowIf.Argument.IsNull(reflection);

        // A value that is not a T, for example a RepositoryObjectId given to the family facade id
        // provider, raises an ArgumentException. Subclasses of T pass.
        if (value is not T tValue)
            throw new ArgumentException($"Expected value of type {typeof(T).Name}, but got {value.GetType().Name}", nameof(value));

        return ProvideNodes(tValue, sourceObject, reflection);
    }

    protected abstract IEnumerable<ReferenceToRootObjectNode> ProvideNodes(T value, IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObjectReflection reflection);
}
