/*
 * Value result of a project operation: either a success, or a failure that carries a message.
 * Because it is a struct, default(ProjectManipulationResult) has _hasError false and counts as a
 * success.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.Guard;

namespace Eldeza.Project
{
    public struct ProjectManipulationResult
    {
        private bool _hasError;
        private string? _errorMessage;

        public bool IsSuccess => !_hasError;

        [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "User can't specify correct value")]
        public string GetErrorMessage()
        {
            // Asking a success for its message throws instead of returning null.
            if (!_hasError)
            {
                throw new InvalidOperationException("Success result doesn't have errorMessage");
            }

            Guard.ThrowIf.Field.IsNull(_errorMessage);
            return _errorMessage;
        }

        public static ProjectManipulationResult Success() => new()
        {
            _hasError = false,
            _errorMessage = null
        };

        public static ProjectManipulationResult Fail(string errorMessage)
        {
            // A null message is rejected, but an empty string is accepted as a failure message.
            Guard.ThrowIf.Argument.IsNull(errorMessage);

            return new ProjectManipulationResult
            {
                _hasError = true,
                _errorMessage = errorMessage
            };
        }
    }
}
