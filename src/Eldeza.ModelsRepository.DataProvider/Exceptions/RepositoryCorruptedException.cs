/*
 * Exception for a broken repository data structure, with a message-only constructor and one that
 * wraps a cause; both reject null arguments.
 */
using System;
using System.ComponentModel;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider.Exceptions
{

    /// <summary>
    ///     <para>
    ///     Возникает, когда разрушена структура репозитория данных.
    ///     </para>	
    /// </summary>
    [Mutable]
    [EquatableValueObject]
    [Serializable]
    public sealed class RepositoryCorruptedException : Exception
    {

        /// <summary>
        /// Localizable(false) marks the message as text not meant for translation.
        /// </summary>
        public RepositoryCorruptedException([Localizable(false)] string message):base(message)
        {
	        Guard.ThrowIf.Argument.IsNull(message, nameof(message));
        }

        /// <summary>
        /// innerException is mandatory here: passing null throws instead of producing an exception
        /// without a cause.
        /// </summary>
        public RepositoryCorruptedException([Localizable(false)] string message, Exception innerException):base(message, innerException)
        {
	        Guard.ThrowIf.Argument.IsNull(message, nameof(message));
	        Guard.ThrowIf.Argument.IsNull(innerException, nameof(innerException));
        }

	}

}
