/*
 * Builds a lookup from value type to comparator once, at construction, and serves TryGetComparator
 * from it. Registered comparators are added first, then those each generator produces for the
 * current type definitions. The table is never changed afterwards, so type definitions edited
 * later are not reflected. ConcurrentValueObjectsComparatorsValidator uses it to confirm that
 * every defined value type has a comparator.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ValueObjectsComparison.Comparators;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ValueObjectsComparison;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentValueObjectsComparatorsProvider : IConcurrentValueObjectsComparatorsProvider
{
    /// <summary>
    /// Keyed by each comparator's SupportedType and filled only in the constructor.
    /// </summary>
    private readonly ConstantDictionary<Type, IValueObjectComparator> _comparators;

    public ConcurrentValueObjectsComparatorsProvider(IReadOnlyList<IValueObjectComparator> comparators,
                                                     IReadOnlyList<IValueObjectsComparatorsGenerator> generators,
                                                     IConcurrentEditableTypeDefinitionProvider typeDefinitionProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionProvider);
        Guard.ThrowIf.Argument.IsNull(generators);
        Guard.ThrowIf.Argument.IsNull(comparators);

        var builder = ConstantDictionary.CreateBuilder<Type, IValueObjectComparator>();

        foreach (var comparator in comparators.ToReadOnly())
            builder.Add(comparator.SupportedType, comparator);

        foreach (var generator in generators.ToReadOnly())
        {
            // Generators see TypeDefinitions as it stands at this moment. Each generated
            // comparator is keyed the same way as the registered ones and added after them.
            foreach (var comparator in generator.Generate(typeDefinitionProvider.TypeDefinitions))
                builder.Add(comparator.SupportedType, comparator);
        }

        _comparators = builder.MoveToConstant();
    }

    /// <summary>
    /// The comparator registered or generated for exactly this type.
    /// </summary>
    public bool TryGetComparator(Type type, [MaybeNullWhen(false)] out IValueObjectComparator comparator)
    {
        Guard.ThrowIf.Argument.IsNull(type);

        // No base type or interface is searched, so a type with no exact entry returns false.
        return _comparators.TryGetValue(type, out comparator);
    }
}
