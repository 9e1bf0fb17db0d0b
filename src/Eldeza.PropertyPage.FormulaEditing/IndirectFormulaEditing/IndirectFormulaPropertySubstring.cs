/*
 * Property reference inside an indirect formula, holding display text and an indirect field
 * identifier. When the formula is built, it writes a positional placeholder and registers its
 * identifier, so the placeholder index equals the identifier's position in the dependency list.
 * The error variant keeps the identifier but shows a fixed not-found text. Equality compares
 * identifier and text.
 */
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.PropertyPage.FormulaEditing.Resources;
using System;
using System.Windows.Documents;
#nullable enable
namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing
{
    /// <summary>Substring with parameter name default.</summary>
    internal sealed class IndirectFormulaPropertySubstring : IIndirectFormulaSubstring, IEquatable<IndirectFormulaPropertySubstring>
    {
        /// <summary>
        /// Built once from the localized resource and wrapped in angle brackets.
        /// </summary>
        private static readonly string ParametersNotFoundString = '<' + Strings.ParameterNotFound + '>';

        private IndirectFormulaPropertySubstring(
            string text,
            ModelsRepository.DataProvider.IndirectInstanceFieldId instanceFieldId,
            bool hasError)
        {
            Text = text;
            InstanceFieldId = instanceFieldId;
            HasError = hasError;
        }

        public static IndirectFormulaPropertySubstring Create(
            string text,
            ModelsRepository.DataProvider.IndirectInstanceFieldId familyFieldIdentifier)
        {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
            // Always created without an error.
            return new IndirectFormulaPropertySubstring(text, familyFieldIdentifier, false);
        }

        public static IndirectFormulaPropertySubstring CreateWithError(
            ModelsRepository.DataProvider.IndirectInstanceFieldId familyFieldIdentifier)
        {
            return new IndirectFormulaPropertySubstring(ParametersNotFoundString, familyFieldIdentifier, true);
        }

        public ModelsRepository.DataProvider.IndirectInstanceFieldId InstanceFieldId { get; }

        public string Text { get; }

        public bool HasError { get; }

        public Inline GetInline()
        {
            return IndirectFormulaInline.Create(this);
        }

        public void AddReferenceAndPlaceholder(IndirectFormulaReferenceBuilder referenceBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(referenceBuilder, nameof(referenceBuilder));
            // The count is read before adding, so with two identifiers already registered this
            // appends "{2}" and stores the identifier at index 2.
            referenceBuilder.Append($"{{{referenceBuilder.GetFieldIdentifiersCount()}}}");
            referenceBuilder.AddFieldIdentifier(InstanceFieldId);
        }

        public bool Equals(IndirectFormulaPropertySubstring? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Text is compared ordinally. HasError takes no part in equality.
            return InstanceFieldId.Equals(other.InstanceFieldId) && string.Equals(Text, other.Text, StringComparison.Ordinal);
        }

        public override bool Equals(object? obj)
        {
            return ReferenceEquals(this, obj) || obj is IndirectFormulaPropertySubstring substring && Equals(substring);
        }

        public override int GetHashCode()
        {
            // Hashes the same two members that Equals compares.
            return HashCode.Combine(InstanceFieldId, Text);
        }
    }
}
