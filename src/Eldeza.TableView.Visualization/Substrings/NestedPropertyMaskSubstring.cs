/*
 * Represents one nested family property reference in a table-view mask, pairing the field id with
 * the text to display and an error flag. The constructor is private, so the two factories are the
 * only way to build one: Create takes caller text, and CreateWithError uses a fixed not-found
 * label. AddReferenceAndPlaceholder writes a numbered {n…} placeholder and records the id in the
 * builder. Equality uses the id plus the text compared ordinally.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Windows.Documents;

namespace Eldeza.TableView.Visualization.Substrings
{
    public sealed class NestedPropertyMaskSubstring : IMaskSubstring, IEquatable<NestedPropertyMaskSubstring>
    {
        /// <summary>
        /// Computed once at type initialization from the resource string and wrapped in angle
        /// brackets; PropertyMaskSubstring builds the same label separately.
        /// </summary>
        private static readonly string ParametersNotFoundString = $"<{Eldeza.TableView.Visualization.Resources.Strings.ParameterNotFound}>";

        public static NestedPropertyMaskSubstring Create(string text, NestedFamilyFieldIdInHierarchy nestedFamilyFieldIdInHierarchy)
        {
            Guard.ThrowIf.Argument.IsNull(nestedFamilyFieldIdInHierarchy, nameof(nestedFamilyFieldIdInHierarchy));
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));

            return new NestedPropertyMaskSubstring(text, nestedFamilyFieldIdInHierarchy, hasError: false);
        }

        public static NestedPropertyMaskSubstring CreateWithError(NestedFamilyFieldIdInHierarchy nestedFamilyFieldIdInHierarchy)
        {
            Guard.ThrowIf.Argument.IsNull(nestedFamilyFieldIdInHierarchy, nameof(nestedFamilyFieldIdInHierarchy));

            return new NestedPropertyMaskSubstring(ParametersNotFoundString, nestedFamilyFieldIdInHierarchy, hasError: true);
        }

        private NestedPropertyMaskSubstring(string text, NestedFamilyFieldIdInHierarchy nestedFamilyFieldIdInHierarchy, bool hasError)
        {
            Text = text;
            NestedFamilyFieldIdentifier = nestedFamilyFieldIdInHierarchy;
            HasError = hasError;
        }

        public NestedFamilyFieldIdInHierarchy NestedFamilyFieldIdentifier { get; }
        public string Text { get; }
        public bool HasError { get; }

        public Inline GetInline()
        {
            return TableViewMaskInline.Create(this);
        }

        public void AddReferenceAndPlaceholder(TableViewMaskReferenceBuilder referenceBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(referenceBuilder, nameof(referenceBuilder));

            // The count is read before the id is added, so the placeholder index is the number of
            // nested ids recorded so far; with none recorded yet this appends "{n0}".
            referenceBuilder.Append($"{{n{referenceBuilder.GetNestedFamilyFieldIdentifiersCount()}}}");
            referenceBuilder.AddNestedFamilyFieldIdentifier(NestedFamilyFieldIdentifier);
        }

        public bool Equals(NestedPropertyMaskSubstring other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // HasError is not part of equality, and GetHashCode combines the same two values, so
            // equal instances hash alike.
            return NestedFamilyFieldIdentifier.Equals(other.NestedFamilyFieldIdentifier) && string.Equals(Text, other.Text, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is NestedPropertyMaskSubstring other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(NestedFamilyFieldIdentifier, Text);
        }
    }
}
