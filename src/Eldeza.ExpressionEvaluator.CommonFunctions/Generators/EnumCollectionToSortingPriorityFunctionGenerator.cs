/*
 * Generates one EnumCollectionToSortingPriorityFunction for each enum-collection type definition,
 * closed over that collection type and its enum type.
 */
namespace Eldeza.ExpressionEvaluator.CommonFunctions.Generators;

[CustomFunctionGenerator]
internal sealed class EnumCollectionToSortingPriorityFunctionGenerator : EnumCollectionConvertingFunctionGenerator
{
    protected override Type EnumCollectionConverterFunctionType => typeof(EnumCollectionToSortingPriorityFunction<,>);
}
