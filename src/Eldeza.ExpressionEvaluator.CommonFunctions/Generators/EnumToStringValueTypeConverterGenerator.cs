/*
 * Builds value type converters rather than functions. For each enum type definition it
 * instantiates EnumToStringValueTypeConverter closed over that enum, and it returns the converters
 * in input order with non-enum definitions skipped.
 */
using Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.Generators;

[ValueTypeConverterGenerator]
internal sealed class EnumToStringValueTypeConverterGenerator : IValueTypeConverterGenerator
{
    public IReadOnlyList<IValueTypeConverter> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitions);

        List<IValueTypeConverter> converters = new();
        foreach (ITypeDefinition typeDefinition in typeDefinitions)
        {
            // A nullable enum such as MyEnum? is not itself an enum type, so its definition gets
            // no converter.
            if (typeDefinition.ValueType.IsEnum)
            {
                IValueTypeConverter? function = (IValueTypeConverter?)Activator.CreateInstance(
                    typeof(EnumToStringValueTypeConverter<>).MakeGenericType(typeDefinition.ValueType));
                Guard.ThrowIf.Variable.IsNull(function);

                converters.Add(function);
            }
        }

        return converters;
    }
}
