/*
 * Closes EnumCollectionToStringFunction over each enum collection type and its element type, using
 * the base class generation logic.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions.Generators;

[CustomFunctionGenerator]
internal sealed class EnumCollectionToStringCustomFunctionGenerator : EnumCollectionConvertingFunctionGenerator
{
    protected override Type EnumCollectionConverterFunctionType => typeof(EnumCollectionToStringFunction<,>);
}
