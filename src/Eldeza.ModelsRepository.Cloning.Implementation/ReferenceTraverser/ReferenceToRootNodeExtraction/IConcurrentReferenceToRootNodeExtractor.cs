/*
 * Declares extraction of reference-to-root nodes from an evaluable value, given the source object
 * it belongs to and that object's reflection.
 */
using System.Collections.Generic;

using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction;

internal interface IConcurrentReferenceToRootNodeExtractor {
    IEnumerable<ReferenceToRootObjectNode> ExtractNodes(
    IEvaluableValue evaluableValue,
    IReadOnlyRepositoryObject sourceObject,
    IReadOnlyRepositoryObjectReflection reflection);
}
