/*
 * Creates one EnumCollectionToStringConverter for each type definition whose value type is a
 * non-string enumerable with an enum as its first generic argument. The closed generic type is
 * built by reflection and created with its parameterless constructor. The list is handed to
 * ConcurrentToStringConvertersProvider, which keys each converter by its Type.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class EnumCollectionToStringConvertersGenerator : IToStringConvertersGenerator
{
    /// <summary>
    /// Open generic definition, closed for each enum type in Generate.
    /// </summary>
    private static readonly Type EnumCollectionConverterType = typeof(EnumCollectionToStringConverter<>);

    public ConstantList<IToStringConverter> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitions);
        var converters = ConstantList.CreateBuilder<IToStringConverter>();
        foreach (var typeDefinition in typeDefinitions.ToReadOnly())
        {
            if (IsEnumCollection(typeDefinition, out Type? underlyingType))
            {
                // For example, a value type of IReadOnlyList<DayOfWeek> yields
                // EnumCollectionToStringConverter<DayOfWeek>.
                var converter = (IToStringConverter?)Activator.CreateInstance(EnumCollectionConverterType.MakeGenericType(underlyingType));
                // Activator.CreateInstance returns a nullable reference, so the result is checked
                // before it is added.
                Guard.ThrowIf.Variable.IsNull(converter);
                converters.Add(converter);
            }
        }
        return converters.MoveToConstant();
    }

    /// <summary>
    /// Only the first generic argument is inspected; a non-generic enumerable has none, so
    /// FirstOrDefault yields null and the method returns false.
    /// </summary>
    private static bool IsEnumCollection(ITypeDefinition typeDefinition, [MaybeNullWhen(false)] out Type underlyingType)
    {
        underlyingType = null;
        if (typeDefinition.ValueType.IsEnumerableExceptingString())
        {
            var genericTypeArgs = typeDefinition.ValueType.GenericTypeArguments;
            underlyingType = genericTypeArgs.FirstOrDefault();
        }
        return underlyingType is not null && underlyingType.IsEnum;
    }
}
