/*
 * Creates one EnumToStringConverter for each type definition whose value type is itself an enum,
 * by closing the open generic type through reflection. Definitions with any other value type are
 * skipped, so an empty or enum-free list gives an empty result.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class EnumToStringConvertersGenerator : IToStringConvertersGenerator
{
    private static readonly Type EnumConverterType = typeof(EnumToStringConverter<>);

    public ConstantList<IToStringConverter> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitions);
        var converters = ConstantList.CreateBuilder<IToStringConverter>();
        foreach (var typeDefinition in typeDefinitions)
        {
            if (typeDefinition.ValueType.IsEnum)
            {
                // For example, a value type of DayOfWeek yields EnumToStringConverter<DayOfWeek>,
                // whose Type is DayOfWeek, matching the definition.
                var converter = (IToStringConverter?)Activator.CreateInstance(EnumConverterType.MakeGenericType(typeDefinition.ValueType));
                Guard.ThrowIf.Variable.IsNull(converter);
                converters.Add(converter);
            }
        }
        return converters.MoveToConstant();
    }
}
