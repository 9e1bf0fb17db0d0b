/*
 * Scans type definitions and picks each value type that is a non-string enumerable whose first
 * generic argument is an enum. For each one, it builds by reflection an EnumCollectionComparator
 * closed over that enum. ConcurrentValueObjectsComparatorsProvider adds the resulting constant
 * list to its lookup table after the registered comparators.
 */
using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class EnumCollectionComparatorsGenerator : IValueObjectsComparatorsGenerator
{
    private static readonly Type EnumCollectionConverterType = typeof(EnumCollectionComparator<>);

    public ConstantList<IValueObjectComparator> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitions);

        var builder = ConstantList.CreateBuilder<IValueObjectComparator>();

        foreach (var typeDefinition in typeDefinitions.ToReadOnly())
        {
            if (IsEnumCollection(typeDefinition, out var enumType))
            {
                // MakeGenericType would throw for a type that breaks the struct, Enum constraint.
                // IsEnumCollection admits only types whose IsEnum is true, which meets that
                // constraint.
                var converter = (IValueObjectComparator?)Activator.CreateInstance(EnumCollectionConverterType.MakeGenericType(enumType));
                Guard.ThrowIf.Variable.IsNull(converter);
                builder.Add(converter);
            }
        }

        return builder.MoveToConstant();
    }

    private static bool IsEnumCollection(ITypeDefinition typeDefinition, [MaybeNullWhen(false)] out Type underlyingType)
    {
        underlyingType = null;
        
        if (typeDefinition.ValueType.IsEnumerableExceptingString())
        {
            // Only the first generic argument is examined. An enum array has no generic type
            // arguments, so FirstOrDefault gives null and the array is not matched.
            var genericTypes = typeDefinition.ValueType.GenericTypeArguments;

            underlyingType = genericTypes.FirstOrDefault();
        }

        return underlyingType != null && underlyingType.IsEnum;
    }
}
