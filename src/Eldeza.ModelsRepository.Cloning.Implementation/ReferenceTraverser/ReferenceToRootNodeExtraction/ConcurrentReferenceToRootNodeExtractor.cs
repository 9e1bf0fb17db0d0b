/*
 * Builds reference-to-root nodes from an evaluable value by choosing a helper for its kind.
 * Constant values and indirect formula values each go to their own helper. Any other value,
 * including null, gives an empty sequence. Providers are indexed once by the value type each one
 * declares.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Objects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers;
using static Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.ConcurrentReferenceToRootNodeExtractor;



namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed partial class ConcurrentReferenceToRootNodeExtractor : IConcurrentReferenceToRootNodeExtractor
{
    /// <summary>
    /// Maps each value type to the provider that handles it. It is filled in the constructor and
    /// never reassigned.
    /// </summary>
    private readonly ConstantDictionary<Type, IConcurrentReferenceToRootNodeProvider> _referenceToRootNodeProviderByType;

    public ConcurrentReferenceToRootNodeExtractor(IEnumerable<IConcurrentReferenceToRootNodeProvider> referenceToRootNodeProviders)
    {
        Guard.ThrowIf.Argument.IsNull(referenceToRootNodeProviders);

        // The key is each provider's ValueType, which is typeof(T) for providers derived from the
        // generic base.
        _referenceToRootNodeProviderByType = referenceToRootNodeProviders.ToConstantDictionary(i => i.ValueType);
    }


    /// <summary>
    /// The source object and the reflection are required, but a null evaluable value is allowed and
    /// yields nothing.
    /// </summary>
    public IEnumerable<ReferenceToRootObjectNode> ExtractNodes(IEvaluableValue? evaluableValue, IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObjectReflection reflection) {
        Guard.ThrowIf.Argument.IsNull(sourceObject);
        Guard.ThrowIf.Argument.IsNull(reflection);

        // Type patterns never match null, so a null value falls to the discard arm. A value that
        // implemented both interfaces would take the constant arm, because arms are tried in
        // order.
        return evaluableValue switch {
            IConstantValue constantValue => ExtractNodesFromConstantValue(constantValue, sourceObject, reflection),
            IIndirectFormulaValue indirectFormulaValue => ExtractNodesFromIndirectFormulaValue(indirectFormulaValue, sourceObject, reflection),
            _ => Enumerable.Empty<ReferenceToRootObjectNode>()
        };
    }
    
}
