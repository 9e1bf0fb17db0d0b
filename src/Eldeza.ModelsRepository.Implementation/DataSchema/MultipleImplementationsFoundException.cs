/*
 * Exception the data schema throws when two data types share an id, a write interface or a read
 * interface; the constructor rejects a null message.
 */
using System;
using System.ComponentModel;
using Prisarix.Common;

namespace Eldeza.ModelsRepository.Implementation.DataSchema
{
    /// <summary> Типы с одинаковым атрибутом</summary>
    [Serializable]
    public sealed class MultipleImplementationsFoundException
        : Exception
    {
        /// <inheritdoc />
        public MultipleImplementationsFoundException([Localizable(false)] string message)
            : base(message)
        {
            Guard.ThrowIf.Argument.IsNull(message, nameof(message));
        }
    }
}
