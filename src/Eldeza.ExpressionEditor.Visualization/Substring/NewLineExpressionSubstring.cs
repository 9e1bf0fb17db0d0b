using System;
using System.Windows;
using System.Windows.Documents;
using Prisarix.Common.Guard;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
///     Represents a new line substring that is appended to a <see cref="IExpressionBuilder" /> during expression
///     construction.
/// </summary>
/// <remarks> Some logic-agnostic expression building process of an appropriate type. </remarks>
public abstract class NewLineExpressionSubstring : IExpressionSubstring
{
    /// <summary>
    /// A line break carries no text and never shows as an error.
    /// </summary>
    protected NewLineExpressionSubstring()
    {
    }

    public string Text => string.Empty;

    public bool HasError => false;

    /// <summary>
    /// Each call returns a new LineBreak, so one inline is never shared between two documents.
    /// </summary>
    public Inline GetInline() => new LineBreak();
}

/// <summary>
///     Represents a new line substring that is appended to a <see cref="IExpressionBuilder" /> during expression
///     construction.
/// </summary>
/// <typeparam name="TExpressionBuilder"> The type of an expression builder this substring can be appended to. </typeparam>
/// <remarks> Some logic-agnostic expression building process of an appropriate type. </remarks>
public abstract class NewLineExpressionSubstring<TExpressionBuilder>
    : NewLineExpressionSubstring,
      IExpressionSubstring<TExpressionBuilder>
    where TExpressionBuilder : IExpressionBuilder
{
    /// <summary>
    ///     Appends the expression units corresponding to the states of this <see cref="NewLineExpressionSubstring{T}" />
    ///     instance to <see cref="IExpressionBuilder" />.
    /// </summary>
    /// <param name="referenceBuilder">
    ///     A reference to and instance of <see cref="IExpressionBuilder" /> to which the expression
    ///     units corresponding to the states of this <see cref="NewLineExpressionSubstring{T}" /> instance are to be
    ///     appended.
    /// </param>
    /// <exception cref="ArgumentNullException"> <paramref name="referenceBuilder" /> is <c>null</c>. </exception>
    public virtual void AddReferenceAndPlaceholder(TExpressionBuilder referenceBuilder)
    {
        // Throws on null even when the builder would append nothing.
        Guard.ThrowIf.Argument.IsNull(referenceBuilder);

        // A line break is layout only. It is left out of the expression built for evaluation, so
        // it cannot change the meaning of the formula.
        if (!referenceBuilder.IsBuildingForEvaluation) referenceBuilder.Append(Environment.NewLine);
    }
}
