/*
 * Represents one counter reference in a table-view mask, pairing the counter id with its display
 * text and an error flag. The constructor is private, so instances come only from Create, which
 * keeps the caller's text, or from CreateWithError, which uses a fixed not-found label.
 * AddReferenceAndPlaceholder writes a numbered {c…} placeholder and records the id in the
 * reference builder. Equality and hashing use the id and the text together.
 */
using System;
using System.Windows.Documents;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Visualization.Substrings
{
    public sealed class CounterMaskSubstring : IMaskSubstring, IEquatable<CounterMaskSubstring>
    {
        /// <summary>
        /// Built once when the type initializes, so it keeps the resource text read at that moment,
        /// wrapped in angle brackets.
        /// </summary>
        private static readonly string CounterNotFoundString = $"<{Eldeza.TableView.Visualization.Resources.Strings.CounterNotFound}>";

        private CounterMaskSubstring(string text, InstanceId counterId, bool hasError)
        {
            Text = text;
            CounterId = counterId;
            HasError = hasError;
        }

        public static CounterMaskSubstring Create(string text, InstanceId counterId)
        {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));

            return new CounterMaskSubstring(text, counterId, false);
        }

        public static CounterMaskSubstring CreateWithError(InstanceId counterId)
        {
            return new CounterMaskSubstring(CounterNotFoundString, counterId, true);
        }

        public InstanceId CounterId { get; }
        public string Text { get; }
        public bool HasError { get; }

        public Inline GetInline()
        {
            return TableViewMaskInline.Create(this);
        }

        public void AddReferenceAndPlaceholder(TableViewMaskReferenceBuilder referenceBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(referenceBuilder, nameof(referenceBuilder));

            // Doubled braces are literal in an interpolated string, and the count is read before
            // the id is added; with two counter ids already in the builder this appends "{c2}".
            referenceBuilder.Append($"{{c{referenceBuilder.GetCounterIdsCount()}}}");
            referenceBuilder.AddCounterId(CounterId);
        }

        public bool Equals(CounterMaskSubstring other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares the id and the text ordinally; HasError takes no part, and GetHashCode
            // combines the same two values.
            return CounterId.Equals(other.CounterId) && string.Equals(Text, other.Text, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is CounterMaskSubstring other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(CounterId, Text);
        }
    }
}
