/*
 * Computes a column's text for one instance: the column mask is turned into a cached, partially
 * converted expression, which is completed with the instance's property values and then evaluated
 * as a string. TryEvaluate reports failure through its return value, while EvaluateOrGetError
 * substitutes a localized failure message, so callers can choose between skipping and showing an
 * error cell. One evaluator exists per project lifetime scope.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView.DataProvider.Resources;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Рассчитывает значение колонки для таблицы документа для указанного экземпляра.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentColumnValueEvaluator : IConcurrentColumnValueEvaluator {
    private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
    private readonly IConcurrentTableViewMaskToExpressionConverter _maskToExpressionConverter;

    public ConcurrentColumnValueEvaluator(
        IConcurrentExpressionEvaluator expressionEvaluator,
        IConcurrentTableViewMaskToExpressionConverter maskToExpressionConverter) {
        Guard.ThrowIf.Argument.IsNull(maskToExpressionConverter);
        Guard.ThrowIf.Argument.IsNull(expressionEvaluator);

        _expressionEvaluator = expressionEvaluator;
        _maskToExpressionConverter = maskToExpressionConverter;
    }

    /// <inheritdoc />.
    public bool TryEvaluate(
            TableViewColumnReflection column,
            IInstanceWithEveryFamily instance,
            IPropertyValueInfoProvider valueInfoProvider,
            [MaybeNullWhen(false)] out string result) {
        Guard.ThrowIf.Argument.IsNull(valueInfoProvider);
        Guard.ThrowIf.Argument.IsNull(instance);
        Guard.ThrowIf.Argument.IsNull(column);
        
        // True even when the mask could not be completed, as long as the column's default value
        // for absent properties is not null.
        result = Evaluate(column, instance, valueInfoProvider);
        return result != null;
    }

    /// <inheritdoc />.
    public string EvaluateOrGetError(TableViewColumnReflection column, IInstanceWithEveryFamily instance,
        IPropertyValueInfoProvider valueInfoProvider) {
        Guard.ThrowIf.Argument.IsNull(valueInfoProvider);
        Guard.ThrowIf.Argument.IsNull(instance);
        Guard.ThrowIf.Argument.IsNull(column);
        
        return Evaluate(column, instance, valueInfoProvider)
               ?? Strings.FailedToCalculateValue;
    }

    /// <summary>
    /// Returns the column default when the mask cannot be completed for this instance, the
    /// evaluated string on success, and null only when expression evaluation fails or when the
    /// default itself is null.
    /// </summary>
    private string? Evaluate(
            TableViewColumnReflection column,
            IInstanceWithEveryFamily instance,
            IPropertyValueInfoProvider valueInfoProvider) {
        // Identical masks reuse one cached conversion from the converter, so the mask is parsed
        // once and only the instance-specific finishing step runs per call.
        var converter = _maskToExpressionConverter.GetOrCreateExpressionByMask(
            new MaskWithDependencies(column.Mask));
            
        if (!converter.TryFinishConversion(
                instance,
                valueInfoProvider,
                column.DefaultValueForAbsentProperties,
                out var expression,
                out var parameters)) {
            return column.DefaultValueForAbsentProperties;
        }

        var evaluationContext = new ExpressionEvaluationContext(parameters, null);
        if (_expressionEvaluator.TryEvaluate(expression, evaluationContext, typeof(string), out var result)) {
            return (string)result;
        }
            
        return null;
    }
}
