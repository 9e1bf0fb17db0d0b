/*
 * Exception for project failures, with a required message and an optional inner exception.
 */
using Prisarix.Common.Guard;

namespace Eldeza.Core.Container.ProjectScope
{
    public sealed class InvalidProjectException : System.Exception
    {
        public InvalidProjectException(string message, System.Exception? innerException = null)
            : base(message, innerException)
        {
            // The base constructor has already run with the message before this null guard
            // executes.
            ThrowIf.Argument.IsNull(message, nameof(message));
        }
    }
}
