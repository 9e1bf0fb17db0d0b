/*
 * Message-only exception in the IncompatibleDataException family for type definition schema data.
 */
using System.ComponentModel;
using Eldeza.Container;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider.Exceptions
{
	[Localizable(false)]
    public sealed class IncompatibleTypeDefinitionSchemaException : IncompatibleDataException
    {

        /// <summary>
        /// The base constructor receives the message first; the null guard runs afterwards and
        /// throws for null.
        /// </summary>
        public IncompatibleTypeDefinitionSchemaException(string message):base(message)
        {
	        Guard.ThrowIf.Argument.IsNull(message, nameof(message));
        }

	}

}
