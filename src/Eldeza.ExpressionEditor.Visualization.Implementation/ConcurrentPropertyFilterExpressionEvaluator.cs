/*
 * Decides whether an entity passes a filter expression by turning the expression into evaluable
 * text plus a context and running it through a concurrent expression evaluator as a bool. A blank
 * format string means there is no filter, so both entry points return true without touching the
 * evaluator. The prepared text is cached per format string in a dictionary that every call on this
 * project-scoped instance shares. CanEvaluate only test-compiles against an empty object with no
 * property value. Evaluate runs the expression against a real object and value.
 */
using System;
using System.Collections.Concurrent;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEditor.Visualization.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentPropertyFilterExpressionEvaluator<TCondition, TId> :
        IConcurrentFilterExpressionEvaluator<TCondition, TId>
        where TCondition : Eldeza.ModelsRepository.DataProvider.IFilterExpressionCondition
    {
        private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
        private readonly IFilterExpressionToEvaluationPreparer<TCondition, TId> _toEvaluationPreparer;
        /// <summary>
        /// Maps a raw FormatString to its prepared text. Two expressions with the same format
        /// string receive the text prepared from whichever was added first. No code here removes
        /// entries.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _expressionCache = new();

        public ConcurrentPropertyFilterExpressionEvaluator(
            IConcurrentExpressionEvaluator expressionEvaluator,
            IFilterExpressionToEvaluationPreparer<TCondition, TId> toEvaluationPreparer)
        {
            Guard.ThrowIf.Argument.IsNull(toEvaluationPreparer);
            Guard.ThrowIf.Argument.IsNull(expressionEvaluator);

            _expressionEvaluator = expressionEvaluator;
            _toEvaluationPreparer = toEvaluationPreparer;
        }

        public bool CanEvaluate(IFilterExpression<TCondition> expression)
        {
            Guard.ThrowIf.Argument.IsNull(expression);

            if (string.IsNullOrWhiteSpace(expression.FormatString))
            {
                return true;
            }

            // No real entity exists here, so the empty instance and a null generated id stand in.
            // Omitting propertyValue selects the expression-only context overload.
            var objectWithEveryFamily = EmptyObjectWithEveryFamily.Instance;
            var (expressionToEvaluation, context) = PrepareToEvaluation(expression, objectWithEveryFamily, default);
            // Only checks that the expression compiles to a bool; nothing is evaluated.
            return _expressionEvaluator.TryCompile(expressionToEvaluation, context, typeof(bool));
        }

        public bool Evaluate(
            object propertyValue, 
            IFilterExpression<TCondition> expression,
            IObjectWithEveryFamily objectWithEveryFamily, 
            uint? generatedId)
        {
            Guard.ThrowIf.Argument.IsNull(objectWithEveryFamily);
            Guard.ThrowIf.Argument.IsNull(propertyValue);
            Guard.ThrowIf.Argument.IsNull(expression);

            if (string.IsNullOrWhiteSpace(expression.FormatString))
            {
                return true;
            }

            var (expressionToEvaluation, context) = PrepareToEvaluation(expression, objectWithEveryFamily, generatedId, propertyValue);
            // Returns false both when evaluation fails and when it yields false. The cast relies
            // on TryEvaluate having produced a boxed bool when it succeeds.
            return 
                _expressionEvaluator.TryEvaluate(expressionToEvaluation, context, typeof(bool), out var evaluatedResult) &&
                (bool)evaluatedResult;
        }

        private PreparedToEvaluation PrepareToEvaluation(
            IFilterExpression<TCondition> expression,
            IObjectWithEveryFamily objectWithEveryFamily, 
            uint? generatedId,
            object? propertyValue = null)
        {
            var preparationContext = new PreparationContext(expression, _toEvaluationPreparer);
            // Uses the GetOrAdd overload that takes a factory argument, so the static delegate
            // needs no closure. Under contention the factory may run more than once for a key, but
            // only one result is stored and returned.
            var expressionToEvaluation = _expressionCache.GetOrAdd(
                expression.FormatString, PrepareExpressionToEvaluation, preparationContext);

            // CanEvaluate never passes a property value, so it takes the first branch. Evaluate
            // has already rejected a null value, so it always takes the object-aware branch.
            var context = propertyValue is null ?
                _toEvaluationPreparer.PrepareContextToEvaluation(expression) :
                _toEvaluationPreparer.PrepareContextToEvaluation(expression, objectWithEveryFamily, propertyValue, generatedId);

            return new PreparedToEvaluation(expressionToEvaluation, context);
        }

        /// <summary>
        /// Ignores the key because the format string it would carry is already on the expression in
        /// the context.
        /// </summary>
        private static readonly Func<string, PreparationContext, string> PrepareExpressionToEvaluation = static (_, context) => 
            context.Preparer.PrepareFormatStringToEvaluation(context.Expression);

        private readonly record struct PreparedToEvaluation(
            string Expression,
            ExpressionEvaluationContext Context);
        
        private readonly record struct PreparationContext(
            IFilterExpression<TCondition> Expression,
            IFilterExpressionToEvaluationPreparer<TCondition, TId> Preparer);
    }
}
