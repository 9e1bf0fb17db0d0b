/*
 * Represents one family property reference in a table-view mask: the field id, its display text,
 * and whether that text is the not-found label. Callers build it through Create or
 * CreateWithError, since the constructor is private. When serialized it writes a numbered {p…}
 * placeholder and registers the id with the reference builder. Two instances are equal when both
 * the id and the text match.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Windows.Documents;

namespace Eldeza.TableView.Visualization.Substrings
{
    public sealed class PropertyMaskSubstring : IMaskSubstring, IEquatable<PropertyMaskSubstring>
    {
        /// <summary>
        /// Initialized once with the type, so it keeps the resource text returned at that time,
        /// wrapped in angle brackets.
        /// </summary>
        private static readonly string ParametersNotFoundString = $"<{Eldeza.TableView.Visualization.Resources.Strings.ParameterNotFound}>";

        public static PropertyMaskSubstring Create(string text, FamilyFieldIdInHierarchy familyFieldIdInHierarchy)
        {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
            Guard.ThrowIf.Argument.IsNull(familyFieldIdInHierarchy, nameof(familyFieldIdInHierarchy));

            return new PropertyMaskSubstring(text, familyFieldIdInHierarchy, hasError: false);
        }

        public static PropertyMaskSubstring CreateWithError(FamilyFieldIdInHierarchy familyFieldIdInHierarchy)
        {
            Guard.ThrowIf.Argument.IsNull(familyFieldIdInHierarchy, nameof(familyFieldIdInHierarchy));

            return new PropertyMaskSubstring(ParametersNotFoundString, familyFieldIdInHierarchy, hasError: true);
        }

        private PropertyMaskSubstring(string text, FamilyFieldIdInHierarchy familyFieldIdInHierarchy, bool hasError)
        {
            Text = text;
            FamilyFieldIdInHierarchy = familyFieldIdInHierarchy;
            HasError = hasError;
        }

        public FamilyFieldIdInHierarchy FamilyFieldIdInHierarchy { get; }
        public string Text { get; }
        public bool HasError { get; }

        public Inline GetInline()
        {
            return TableViewMaskInline.Create(this);
        }

        public void AddReferenceAndPlaceholder(TableViewMaskReferenceBuilder referenceBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(referenceBuilder, nameof(referenceBuilder));

            // The field count is taken before AddFieldIdentifier runs; if one field id is already
            // recorded, this appends "{p1}" before recording this id.
            referenceBuilder.Append($"{{p{referenceBuilder.GetFieldIdentifiersCount()}}}");
            referenceBuilder.AddFieldIdentifier(FamilyFieldIdInHierarchy);
        }

        public bool Equals(PropertyMaskSubstring other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Text is compared ordinally and HasError is left out, matching the two values hashed
            // below.
            return FamilyFieldIdInHierarchy.Equals(other.FamilyFieldIdInHierarchy) && string.Equals(Text, other.Text, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is PropertyMaskSubstring other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(FamilyFieldIdInHierarchy, Text);
        }
    }
}
