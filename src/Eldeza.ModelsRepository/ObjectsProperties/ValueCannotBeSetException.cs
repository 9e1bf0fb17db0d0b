/*
 * Exception for a value that cannot be set. A null message is rejected only after the base
 * constructor runs.
 */
using System;

namespace Eldeza.ModelsRepository.ObjectsProperties
{
    public sealed class ValueCannotBeSetException : Exception
    {
        public ValueCannotBeSetException(string message) 
            : base(message)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));
        }
    }
}
