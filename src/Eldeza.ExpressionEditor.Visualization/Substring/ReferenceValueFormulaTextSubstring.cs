using Prisarix.Common.Guard;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <inheritdoc cref="IReferenceValueFormulaSubstring" />
internal sealed class ReferenceValueFormulaTextSubstring
    : TextExpressionSubstring<ReferenceValueFormulaBuilder>, IReferenceValueFormulaSubstring
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="ReferenceValueFormulaTextSubstring" /> class.
    /// </summary>
    /// <param name="text"> A value to be assigned to the <see cref="TextExpressionSubstring.Text" /> property. </param>
    /// <exception cref="ArgumentNullException"> <paramref name="text" /> is <c>null</c>. </exception>
    public ReferenceValueFormulaTextSubstring(string text) : base(text)
    {
        // The base class already rejects null. This check repeats that rule.
        Guard.ThrowIf.Argument.IsNull(text);
    }
}
