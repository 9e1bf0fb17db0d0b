using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEditor.Visualization.Implementation;

/// <summary>
/// Turns a property filter expression into the format string and the parameters the expression
/// evaluator takes: one boolean parameter per condition.
/// </summary>
internal interface IFilterExpressionToEvaluationPreparer<TCondition, TId>
    where TCondition : IFilterExpressionCondition
{
    string PrepareFormatStringToEvaluation(IFilterExpression<TCondition> rawExpression);

    /// <summary>
    /// The parameters with every condition taken as false, to check the expression without an object.
    /// </summary>
    ExpressionEvaluationContext PrepareContextToEvaluation(IFilterExpression<TCondition> rawExpression);

    /// <summary>
    /// The parameters with each condition checked on the property value of the object.
    /// </summary>
    ExpressionEvaluationContext PrepareContextToEvaluation(IFilterExpression<TCondition> rawExpression, IObjectWithEveryFamily objectWithEveryFamily,
        object propertyValue, uint? generatedId);
}
