/*
 * Generates one EnumToStringFunction for each enum type definition, closed over that enum type.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions.Generators;

[CustomFunctionGenerator]
internal sealed class EnumToStringCustomFunctionGenerator : EnumConvertingFunctionGenerator
{
    protected override Type EnumConverterFunctionType => typeof(EnumToStringFunction<>);
}
