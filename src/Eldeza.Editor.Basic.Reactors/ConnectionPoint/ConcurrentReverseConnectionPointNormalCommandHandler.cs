/*
 * Reverses a connection point's normal by supplying the three transformations its base handler
 * works with. A constant matrix is mirrored with RevertZDirectionAroundX, and delegate and formula
 * expressions are wrapped in a call to the expression function of that name. A formula is parsed
 * first, and one that is already such a call is unwrapped instead, so reversing a formula twice
 * gives back its original text.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.ConnectionPoint;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentReverseConnectionPointNormalCommandHandler
    : ConcurrentConnectionPointTransformationCommandHandlerBase<ReverseConnectionPointNormalCommand>
{
    /// <summary>
    /// Name of the expression function; its length drives the unwrapping in
    /// ApplyFunctionToExpression.
    /// </summary>
    private const string FunctionName = "RevertZDirectionAroundX";
    private readonly IConcurrentExpressionEvaluator _expressionEvaluator;

    public ConcurrentReverseConnectionPointNormalCommandHandler(IConcurrentRepository repository,
        IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
        IConcurrentExpressionEvaluator expressionEvaluator) : base(repository, familyFacadeFieldIdProvider,
        TransactionDescription.ReversingConnectionPointNormal)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);
        Guard.ThrowIf.Argument.IsNull(expressionEvaluator);
        _expressionEvaluator = expressionEvaluator;
    }

    protected override TransformationMatrix TransformConstantValue(TransformationMatrix transformation,
        ReverseConnectionPointNormalCommand command)
    {
        Guard.ThrowIf.Argument.IsNull(transformation);
        return transformation.RevertZDirectionAroundX();
    }

    /// <summary>
    /// Wraps unconditionally; no unwrapping is attempted for delegate expressions.
    /// </summary>
    protected override string TransformDelegateValue(string expression, ReverseConnectionPointNormalCommand command)
    {
        Guard.ThrowIf.Argument.IsNull(expression);
        return $"{FunctionName}({expression})";
    }

    protected override bool TryTransformFormulaValue(string expression,
        ReverseConnectionPointNormalCommand command,
        [MaybeNullWhen(false)] out string transformedExpression)
    {
        Guard.ThrowIf.Argument.IsNull(expression);
        // An expression the evaluator can't parse makes the transformation fail with a null
        // result.
        if (!_expressionEvaluator.TryGetLogicalExpression(expression,
                out ILogicalExpression? logicalExpression))
        {
            transformedExpression = null;
            return false;
        }

        transformedExpression = ApplyFunctionToExpression(expression, logicalExpression);
        return true;
    }

    private static string ApplyFunctionToExpression(string currentExpression,
        ILogicalExpression logicalExpression)
    {
        string transformedExpression = $"{FunctionName}({currentExpression})";
        // Only a top-level call whose identifier matches the name, ignoring case, is unwrapped.
        // Example: RevertZDirectionAroundX(A) has length 26. Substring starts at 23 + 1 = 24, past
        // the name and the opening parenthesis, and takes 26 - 23 - 2 = 1 character, giving A.
        if (logicalExpression is IFunction function && string.Equals(function.Identifier,
                FunctionName, StringComparison.OrdinalIgnoreCase))
        {
            transformedExpression =
                currentExpression.Substring($@"{FunctionName}".Length + 1,
                    currentExpression.Length - $@"{FunctionName}".Length - 2);
        }

        return transformedExpression;
    }
}
