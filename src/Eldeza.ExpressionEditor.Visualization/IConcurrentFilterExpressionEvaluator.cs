using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEditor.Visualization;

/// <summary>
/// Evaluates property filter expressions through the program's expression evaluator.
/// </summary>
public interface IConcurrentFilterExpressionEvaluator<TCondition, TId>
    where TCondition : IFilterExpressionCondition
{
    /// <summary>
    /// Whether the expression is well formed and yields a boolean.
    /// </summary>
    bool CanEvaluate(IFilterExpression<TCondition> expression);

    /// <summary>
    /// Whether the expression holds for the property value of the object (true for an empty expression).
    /// </summary>
    bool Evaluate(object propertyValue, IFilterExpression<TCondition> expression, IObjectWithEveryFamily objectWithEveryFamily, uint? generatedId);
}
