using Prisarix.Common.Guard;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
///     A simple text expression substring.
/// </summary>
public sealed class SimpleTextExpressionSubstring : TextExpressionSubstring
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="SimpleTextExpressionSubstring" /> class.
    /// </summary>
    /// <param name="text"> A value to be assigned to the <see cref="Text" /> property. </param>
    /// <exception cref="ArgumentNullException"> <paramref name="text" /> is <c>null</c>. </exception>
    public SimpleTextExpressionSubstring(string text) : base(text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
    }
}
