using System.Windows.Documents;
using Prisarix.Common.Guard;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
/// Base class for plain text pieces. They never show as errors and display as a single Run.
/// </summary>
public abstract class TextExpressionSubstring : IExpressionSubstring
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="TextExpressionSubstring" /> class.
    /// </summary>
    /// <param name="text"> A value to be assigned to the <see cref="Text" /> property. </param>
    /// <exception cref="ArgumentNullException"> <paramref name="text" /> is <c>null</c>. </exception>
    protected TextExpressionSubstring(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Text = text;
    }

    public string Text { get; }

    public bool HasError => false;

    /// <summary>
    /// Each call returns a new Run holding the text as stored.
    /// </summary>
    public Inline GetInline() => new Run(Text);
}

/// <summary>
///     Simple text substring always occupying the same place in the expression. This means that this substring may
///     be appended to an instance of <see cref="IExpressionBuilder" /> as is during the expression construction.
/// </summary>
/// <typeparam name="TExpressionBuilder"> The type of an expression builder this substring can be appended to. </typeparam>
/// <remarks> Some logic-agnostic expression building process of an appropriate type. </remarks>
public abstract class TextExpressionSubstring<TExpressionBuilder> : TextExpressionSubstring,
                                                                    IExpressionSubstring<TExpressionBuilder>
    where TExpressionBuilder : IExpressionBuilder
{
    /// <inheritdoc />
    /// <exception cref="ArgumentNullException"> <paramref name="text" /> is <c>null</c>. </exception>
    protected TextExpressionSubstring(string text) : base(text)
    {
        // Repeats the base check, so null text throws before anything is set.
        Guard.ThrowIf.Argument.IsNull(text);
    }

    /// <summary>
    ///     Appends the expression units corresponding to the states of this <see cref="TextExpressionSubstring{T}" />
    ///     instance to <see cref="IExpressionBuilder" />.
    /// </summary>
    /// <param name="referenceBuilder">
    ///     A reference to and instance of <see cref="IExpressionBuilder" /> to which the expression
    ///     units corresponding to the states of this <see cref="TextExpressionSubstring{T}" /> instance are to be
    ///     appended.
    /// </param>
    /// <exception cref="ArgumentNullException"> <paramref name="referenceBuilder" /> is <c>null</c>. </exception>
    public void AddReferenceAndPlaceholder(TExpressionBuilder referenceBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(referenceBuilder);
        // Text is appended in both evaluation mode and display mode, unlike a line break.
        referenceBuilder.Append(Text);
    }
}
