/*
 * Turns an evaluable field value into nodes that lead to root objects. A constant is split into
 * parts by ComplexValueDecomposer, while a formula contributes its parameters. Every resulting
 * part is then routed by its runtime type to a provider in _referenceToRootNodeProviderByType.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction;

internal sealed partial class ConcurrentReferenceToRootNodeExtractor
{
    /// <summary>
    /// Each part of the constant (collections and dictionaries taken apart) goes to the provider of
    /// its type; parts no provider takes give no nodes.
    /// </summary>
    private IEnumerable<ReferenceToRootObjectNode> ExtractNodesFromConstantValue(IConstantValue constantValue,
                                                                                 IReadOnlyRepositoryObject sourceObject,
                                                                                 IReadOnlyRepositoryObjectReflection reflection)
    {
        // A null constant yields no nodes, and the check keeps the null out of the decomposer and
        // out of part.GetType() below.
        if (constantValue.Value == null) {
            return Enumerable.Empty<ReferenceToRootObjectNode>();
        }

        // SelectMany defers the provider calls until the caller enumerates the result, and nodes
        // come out part by part in decomposition order.
        return ComplexValueDecomposer.DecomposeValue(constantValue.Value)
                                     .SelectMany(part => ExtractNodesFromPart(part, sourceObject, reflection));
    }

    /// <summary>
    /// The formula's parameters are the fields it reads; each goes to the provider of their type.
    /// </summary>
    private IEnumerable<ReferenceToRootObjectNode> ExtractNodesFromIndirectFormulaValue(IIndirectFormulaValue indirectFormulaValue,
                                                                                        IReadOnlyRepositoryObject sourceObject,
                                                                                        IReadOnlyRepositoryObjectReflection reflection)
    {
        // An iterator method, so nothing runs until it is enumerated; nodes come parameter by
        // parameter, in the order Parameters gives them.
        foreach (IndirectInstanceFieldId parameter in indirectFormulaValue.Parameters) {
            foreach (var node in ExtractNodesFromPart(parameter, sourceObject, reflection)) {
                yield return node;
            }
        }
    }

    /// <summary>
    /// Lookup is by exact runtime type, so a part whose type only derives from a registered key
    /// finds no provider and yields nothing.
    /// </summary>
    private IEnumerable<ReferenceToRootObjectNode> ExtractNodesFromPart(object part, IReadOnlyRepositoryObject sourceObject,
                                                                        IReadOnlyRepositoryObjectReflection reflection)
    {
        return _referenceToRootNodeProviderByType.TryGetValue(part.GetType(), out var provider)
            ? provider.ProvideNodes(part, sourceObject, reflection)
            : Enumerable.Empty<ReferenceToRootObjectNode>();
    }
}
