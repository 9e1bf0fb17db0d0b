/*
 * Serializable filter condition that pairs a comparison operator with an optional typed constant
 * to compare against.
 */
namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoJointElementPropertyFilterCondition
{
    public DtoTypedObject?   ConstantValue { get; init; }
    public ComparisonOperator Operator      { get; init; }
}
