/*
 * Checks, entirely in its constructor, that the comparators provider has a comparator for the
 * ValueType of every type definition. It throws if any are missing and keeps no state.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ValueObjectsComparison;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentValueObjectsComparatorsValidator
{
    public ConcurrentValueObjectsComparatorsValidator(IConcurrentEditableTypeDefinitionProvider typeDefinitionProvider, IConcurrentValueObjectsComparatorsProvider comparatorsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(comparatorsProvider);
        Guard.ThrowIf.Argument.IsNull(typeDefinitionProvider);

        var missedTypes = new List<Type>();

        foreach (var typeDefinition in typeDefinitionProvider.TypeDefinitions.ToReadOnly())
        {
            if(!comparatorsProvider.TryGetComparator(typeDefinition.ValueType, out _))
                missedTypes.Add(typeDefinition.ValueType);
        }

        // All misses are gathered before throwing, so one message lists them joined by commas
        // without spaces, for example "Comparators for System.Int32,System.Guid not found". A type
        // defined twice appears twice.
        if(missedTypes.Any())
        {
            var missedTypesAsString = string.Join(",", missedTypes);
            throw new ArgumentException($"Comparators for {missedTypesAsString} not found");
        }
    }
}
