/*
 * Exception that pairs a message with the underlying exception that caused the failure.
 */
using System.ComponentModel;

namespace Eldeza.Pipeline;

public sealed class DependencyEvaluationFailedException : Exception
{
    public DependencyEvaluationFailedException(
        [Localizable(false)] string message,
        Exception innerException) : base(message, innerException)
    {
    }
}
