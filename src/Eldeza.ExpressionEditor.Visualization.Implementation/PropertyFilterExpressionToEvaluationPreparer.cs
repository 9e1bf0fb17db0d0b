/*
 * Turns filter expressions into input for the expression evaluator: a format string and an
 * evaluation context. The format string comes from the splitter's substrings, each of which writes
 * its reference and placeholder into a shared builder. A context holds one bool parameter per
 * condition. One overload sets every parameter to false. The other computes each one by comparing
 * a property value with the condition's reference value, which is either a constant or a formula
 * evaluated against the object's property values, using a comparator chosen by type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ValueObjectsComparison;
using Eldeza.ValueObjectsComparison.Comparators;

namespace Eldeza.ExpressionEditor.Visualization.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class PropertyFilterExpressionToEvaluationPreparer<TCondition, TId> : IFilterExpressionToEvaluationPreparer<TCondition, TId>
    where TCondition: Eldeza.ModelsRepository.DataProvider.IFilterExpressionCondition
{
    private readonly IConcurrentValueObjectsComparatorsProvider _comparatorsProvider;
    /// <summary>
    /// Splits an expression into substrings that each know how to add themselves to a reference
    /// builder.
    /// </summary>
    private readonly IExpressionToSubstringSplitter<IFilterExpression<TCondition>, IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<TId>>> _splitter;
    private readonly IConcurrentExpressionEvaluator _expressionEvaluator;

    public PropertyFilterExpressionToEvaluationPreparer(
        IConcurrentValueObjectsComparatorsProvider comparatorsProvider,
        IExpressionToSubstringSplitter<IFilterExpression<TCondition>, IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<TId>>> splitter,
        IConcurrentExpressionEvaluator expressionEvaluator)
    {
        Guard.ThrowIf.Argument.IsNull(expressionEvaluator);
        Guard.ThrowIf.Argument.IsNull(splitter);
        Guard.ThrowIf.Argument.IsNull(comparatorsProvider);
        _comparatorsProvider = comparatorsProvider;
        _splitter = splitter;
        _expressionEvaluator = expressionEvaluator;
    }

    /// <summary>
    /// Substrings are added in the order the splitter yields them, so placeholders in the format
    /// string follow that order.
    /// </summary>
    public string PrepareFormatStringToEvaluation(IFilterExpression<TCondition> rawExpression)
    {
        Guard.ThrowIf.Argument.IsNull(rawExpression);
        PropertyFilterExpressionReferenceBuilder<TId> builder = new(true);
        foreach (IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<TId>> substring in _splitter.ExpressionToSubstrings(rawExpression))
        {
            substring.AddReferenceAndPlaceholder(builder);
        }

        return builder.Build().FormatString;
    }

    /// <summary>
    /// Gives the same parameter count and order as the full overload, but every parameter is false
    /// and no generated id is set.
    /// </summary>
    public ExpressionEvaluationContext PrepareContextToEvaluation(IFilterExpression<TCondition> rawExpression)
    {
        Guard.ThrowIf.Argument.IsNull(rawExpression);
        return new(GetExpressionParameters(rawExpression), null);
    }

    /// <summary>
    /// The generated id goes into the returned context and also into each formula's nested context.
    /// </summary>
    public ExpressionEvaluationContext PrepareContextToEvaluation(IFilterExpression<TCondition> rawExpression, IObjectWithEveryFamily objectWithEveryFamily, object propertyValue, uint? generatedId)
    {
        Guard.ThrowIf.Argument.IsNull(objectWithEveryFamily);
        Guard.ThrowIf.Argument.IsNull(propertyValue);
        Guard.ThrowIf.Argument.IsNull(rawExpression);

        return new(GetExpressionParameters(propertyValue, rawExpression, objectWithEveryFamily, generatedId), generatedId);
    }

    private ExpressionParameters GetExpressionParameters(object propertyValue, IFilterExpression<TCondition> expression, IObjectWithEveryFamily objectWithEveryFamily, uint? generatedId)
    {
        // Parameters follow the order of the conditions, one bool per condition. A condition whose
        // formula does not evaluate counts as false.
        ExpressionParameters.Builder builder = new(expression.Conditions.Count);
        foreach (TCondition condition in expression.Conditions)
        {
            if (TryGetReferenceValue(condition, objectWithEveryFamily, generatedId, out object referenceValue))
            {
                // The comparison type is always the constant value's Type, even for formula
                // references; formulas are also asked to produce that type, so both operands are
                // compared under one comparator.
                builder.Add(IsConditionTrue(propertyValue, condition.Operator, referenceValue, condition.ReferenceValue.ConstantValue.Type), typeof(bool));
            }
            else
            {
                builder.Add(false, typeof(bool));
            }
        }

        return builder.MoveToExpressionParameters();
    }

    /// <summary>
    /// Constant references always succeed. Formula references succeed only when the evaluator does.
    /// Any other ReferenceValueType throws ArgumentOutOfRangeException.
    /// </summary>
    private bool TryGetReferenceValue(TCondition condition, IObjectWithEveryFamily objectWithEveryFamily, uint? generatedId,[MaybeNullWhen(false)] out object referenceValue)
    {
        switch (condition.ReferenceValue.ReferenceValueType)
        {
            case ReferenceValueType.Constant:
                referenceValue = condition.ReferenceValue.ConstantValue.Value;
                return true;
            case ReferenceValueType.Formula:
                return _expressionEvaluator.TryEvaluate(condition.ReferenceValue.FormulaValue.Formula,
                    GetEvaluationContext(condition, objectWithEveryFamily, generatedId), condition.ReferenceValue.ConstantValue.Type, out referenceValue);
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Identifiers whose value the object cannot supply are skipped, so later parameters move
    /// forward: for identifiers A, B, C with B missing, the context holds A's value then C's.
    /// </summary>
    private ExpressionEvaluationContext GetEvaluationContext(TCondition condition, IObjectWithEveryFamily objectWithEveryFamily, uint? generatedId)
    {
        ExpressionParameters.Builder builder = new(condition.ReferenceValue.FormulaValue.PropertyIdentifiers.Count);
        foreach (NestedFamilyFieldIdInHierarchy nestedFamilyFieldIdInHierarchy in condition.ReferenceValue.FormulaValue.PropertyIdentifiers)
        {
            if (objectWithEveryFamily.TryGetPropertyValue(nestedFamilyFieldIdInHierarchy, out object value))
            {
                // The runtime type of each value is recorded, not a declared type.
                builder.Add(value, value.GetType());
            }
        }

        return new(builder.MoveToExpressionParameters(), generatedId);
    }

    /// <summary>
    /// Builds the same shape as the full overload, one false bool per condition, without touching
    /// any object.
    /// </summary>
    private static ExpressionParameters GetExpressionParameters(IFilterExpression<TCondition> expression)
    {
        ExpressionParameters.Builder builder = new(expression.Conditions.Count);

        foreach (TCondition condition in expression.Conditions)
        {
            builder.Add(false, typeof(bool));
        }

        return builder.MoveToExpressionParameters();
    }
    

    /// <summary>
    /// A type with no registered comparator makes the condition false rather than throwing; the
    /// left operand is the property value and the right is the reference value.
    /// </summary>
    private bool IsConditionTrue(object leftOperand, ComparisonOperator comparisonOperator, object rightOperand, Type type)
    {
        if (!_comparatorsProvider.TryGetComparator(type, out IValueObjectComparator comparer))
        {
            return false;
        }
        return comparer.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
    }
}
