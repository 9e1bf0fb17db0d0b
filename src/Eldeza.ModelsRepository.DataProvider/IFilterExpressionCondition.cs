/*
 * A filter condition pairs a reference value with a comparison operator and supports equality.
 */
namespace Eldeza.ModelsRepository.DataProvider;

public interface IFilterExpressionCondition: IEquatable<IFilterExpressionCondition>
{
    ReferenceValue ReferenceValue { get; }

    ComparisonOperator Operator { get; }
}
