using System.Diagnostics.CodeAnalysis;

namespace Eldeza.TableView.DataProvider
{
    /// <summary>Support type for summation results. An empty result can be valid. To check validity, use <see cref="TryGetResult" />.</summary>
    internal readonly struct SummationResult
    {
        private readonly object? _sumResult;
        private readonly string? _errorMessage;

        private SummationResult(object? sumResult, string? errorMessage)
        {
            _sumResult = sumResult;
            _errorMessage = errorMessage;
        }

        /// <summary>Attempts to the summation result. Returns <see langword="false" /> in case of error result.</summary>
        /// <param name="sumResult">Valid sum result. Stays <see langword="null" /> in case of <see langword="false"/> result.</param>
        /// <param name="errorMessage">
        /// Error message. Stays <see langword="null" /> in case of <see langword="true" /> result.
        /// </param>
        public bool TryGetResult([MaybeNullWhen(false)] out object? sumResult,
            [MaybeNullWhen(true)]out string? errorMessage)
        {
            sumResult = _sumResult;
            errorMessage = _errorMessage;
            // Success is decided by the sum value alone, not by the error message; the empty
            // string set by FromResult keeps errorMessage non-null either way.
            return sumResult != null;
        }

        /// <summary>Constructs successful result.</summary>
        /// <param name="sumResult">Result value.</param>
        public static SummationResult FromResult(object sumResult)
        {
            Guard.ThrowIf.Argument.IsNull(sumResult, nameof(sumResult));
            // An empty string is a valid result here, for example a text sum over zero instances.
            return new SummationResult(sumResult, string.Empty);
        }

        /// <summary>Constructs error result.</summary>
        /// <param name="errorMessage">Error message.</param>
        /// <returns>Result instance.</returns>
        public static SummationResult FromError(string errorMessage)
        {
            Guard.ThrowIf.Argument.IsNull(errorMessage, nameof(errorMessage));
            return new SummationResult(null, errorMessage);
        }
    }
}
