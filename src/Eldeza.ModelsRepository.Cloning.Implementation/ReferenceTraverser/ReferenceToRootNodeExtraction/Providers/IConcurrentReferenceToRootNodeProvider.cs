/*
 * Declares a provider that turns a value into reference-to-root nodes for a source object and its
 * reflection, and exposes a ValueType.
 */
using System;
using System.Collections.Generic;

using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers;

internal interface IConcurrentReferenceToRootNodeProvider {
    Type ValueType { get; }

    IEnumerable<ReferenceToRootObjectNode> ProvideNodes(
        object value,
        IReadOnlyRepositoryObject sourceObject,
        IReadOnlyRepositoryObjectReflection reflection
    );
}
