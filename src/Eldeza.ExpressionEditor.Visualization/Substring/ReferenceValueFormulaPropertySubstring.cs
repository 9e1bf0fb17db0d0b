using System;
using System.Windows.Documents;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
///     A substring that represents a property in the formula.
/// </summary>
internal sealed class ReferenceValueFormulaPropertySubstring
    : IReferenceValueFormulaSubstring, IEquatable<ReferenceValueFormulaPropertySubstring>
{
    /// <summary>
    /// Built once from the localized resource and shown in angle brackets for a missing parameter.
    /// </summary>
    private static readonly string ParametersNotFoundString =
        $"<{Resources.Strings.ParameterNotFound}>";

    private ReferenceValueFormulaPropertySubstring(
        string text,
        NestedFamilyFieldIdInHierarchy fieldId,
        bool hasError)
    {
        Text = text;
        FieldId = fieldId;
        HasError = hasError;
    }

    /// <summary>
    ///     Creates an instance of <see cref="ReferenceValueFormulaPropertySubstring" />.
    /// </summary>
    /// <param name="text"> A text representation of the parameter. </param>
    /// <param name="fieldIdInHierarchy">
    ///     An identifier to be associated with the property
    ///     substring.
    /// </param>
    /// <returns>
    ///     An instance of <see cref="ReferenceValueFormulaPropertySubstring" />.
    /// </returns>
    /// <exception cref="ArgumentNullException"> <paramref name="text" />, <paramref name="fieldIdInHierarchy" /> is <c>null</c>. </exception>
    public static ReferenceValueFormulaPropertySubstring Create(
        string text,
        NestedFamilyFieldIdInHierarchy fieldIdInHierarchy)
    {
        Guard.ThrowIf.Argument.IsNull(fieldIdInHierarchy);
        Guard.ThrowIf.Argument.IsNull(text);
        return new ReferenceValueFormulaPropertySubstring(text, fieldIdInHierarchy, false);
    }

    /// <summary>
    ///     Creates a property substring with an error.
    /// </summary>
    /// <param name="fieldIdInHierarchy">
    ///     An identifier to be associated with the property
    ///     substring.
    /// </param>
    /// <returns>
    ///     An instance of <see cref="ReferenceValueFormulaPropertySubstring" /> with error.
    /// </returns>
    /// <exception cref="ArgumentNullException"> <paramref name="fieldIdInHierarchy" /> is <c>null</c>. </exception>
    public static ReferenceValueFormulaPropertySubstring CreateWithError(NestedFamilyFieldIdInHierarchy fieldIdInHierarchy)
    {
        Guard.ThrowIf.Argument.IsNull(fieldIdInHierarchy);
        return new ReferenceValueFormulaPropertySubstring(ParametersNotFoundString, fieldIdInHierarchy, true);
    }

    /// <summary>
    ///     Gets an identifier of a <see cref="NestedFamilyFieldIdInHierarchy" /> represented by this
    ///     <see cref="ReferenceValueFormulaPropertySubstring" />.
    /// </summary>
    public NestedFamilyFieldIdInHierarchy FieldId { get; }

    /// <inheritdoc />
    public bool Equals(ReferenceValueFormulaPropertySubstring other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Compares the identifier and the ordinal text. HasError is left out, but an error piece
        // carries the fixed not-found text.
        return FieldId.Equals(other.FieldId) && string.Equals(Text, other.Text, StringComparison.Ordinal);
    }

    /// <inheritdoc />
    public override bool Equals(object obj) => ReferenceEquals(this, obj) ||
                                               (obj is ReferenceValueFormulaPropertySubstring x && Equals(x));

    /// <inheritdoc />
    public override int GetHashCode() => HashCode.Combine(FieldId, Text);

    /// <inheritdoc />
    public string Text { get; }

    /// <inheritdoc />
    public bool HasError { get; }

    /// <inheritdoc />
    public Inline GetInline() => ReferenceValueFormulaInline.Create(this);

    public void AddReferenceAndPlaceholder(ReferenceValueFormulaBuilder formulaBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(formulaBuilder);
        // Placeholder contains ordinal number of the field identifier (to be added to the end of the list)
        formulaBuilder.Append($"{{{formulaBuilder.GetFieldIdentifiersCount()}}}");
        // Field identifier
        formulaBuilder.AddFieldIdentifier(FieldId);
    }
}
