/*
 * Literal-text substring for a table-view mask. It uses the shared text base for rendering and
 * serialization and adds value equality on the text.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.TableView.Visualization.Substrings
{
    public sealed class TextMaskSubstring :
        TextExpressionSubstring<TableViewMaskReferenceBuilder>,
        IMaskSubstring,
        IEquatable<TextMaskSubstring>
    {
        public TextMaskSubstring(string text) : base(text)
        {
            // Runs after the base constructor has already been given the text.
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
        }

        public bool Equals(TextMaskSubstring other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return string.Equals(Text, other.Text, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is TextMaskSubstring other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Uses the ordinal string hash so it agrees with the ordinal comparison in Equals;
            // "Abc" and "abc" are unequal and usually hash differently.
            return Text.GetHashCode(StringComparison.Ordinal);
        }
    }
}
