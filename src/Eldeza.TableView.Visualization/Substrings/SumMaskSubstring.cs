/*
 * Represents the sum entry of a table-view mask, holding the summation kind, the label to display
 * and an error flag. Create uses the sum label with the given kind, and CreateWithError uses the
 * not-available label with the default kind. Unlike the other mask substrings, it writes a fixed
 * placeholder and sets the kind on the reference builder instead of adding to a list.
 */
using Eldeza.ModelsRepository.BasicData;
using System;
using System.Windows.Documents;

namespace Eldeza.TableView.Visualization.Substrings
{
    public sealed class SumMaskSubstring : IMaskSubstring, IEquatable<SumMaskSubstring>
    {
        private readonly SummationKind _summationKind;

        private SumMaskSubstring(string text, SummationKind summationKind, bool hasError)
        {
            Text = text;
            _summationKind = summationKind;
            HasError = hasError;
        }

        public static SumMaskSubstring Create(SummationKind summationKind)
        {
            // The label is read from resources on each call rather than cached in a static field.
            return new SumMaskSubstring($"<{Eldeza.TableView.Visualization.Resources.Strings.Sum}>", summationKind, false);
        }

        public static SumMaskSubstring CreateWithError()
        {
            return new SumMaskSubstring($"<{Eldeza.TableView.Visualization.Resources.Strings.SumNotAvailable}>", default, true);
        }

        public string Text { get; }
        public bool HasError { get; }

        public Inline GetInline()
        {
            return TableViewMaskInline.Create(this);
        }

        public void AddReferenceAndPlaceholder(TableViewMaskReferenceBuilder referenceBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(referenceBuilder, nameof(referenceBuilder));

            referenceBuilder.Append("{s0}");
            // This is an assignment, so if a mask held two sum entries, the builder would keep the
            // kind of the last one written, and both would share "{s0}".
            referenceBuilder.SummationKind = _summationKind;
        }

        public bool Equals(SumMaskSubstring other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return _summationKind == other._summationKind && string.Equals(Text, other.Text, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is SumMaskSubstring other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(_summationKind, Text);
        }
    }
}
