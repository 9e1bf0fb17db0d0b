/*
 * Serializable exception for recursive nesting; the message is required and non-null, and the base
 * Exception stores it.
 */
using System;
using Prisarix.Common;

namespace Eldeza.ModelsRepository.Implementation.DataSchema
{
    /// <summary> Рекурсивное вложение</summary>
    [Serializable]
    public sealed class RecursiveNestingException
        : Exception
    {
        /// <inheritdoc />
        public RecursiveNestingException(string message)
            : base(message)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));
        }
    }
}
