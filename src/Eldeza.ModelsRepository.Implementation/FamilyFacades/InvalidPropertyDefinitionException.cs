/*
 * Exception with a non-localized message; the null check runs only after the base constructor has
 * already accepted the message.
 */
using System;
using System.ComponentModel;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[Serializable]
public sealed class InvalidPropertyDefinitionException
    : Exception
{
    public InvalidPropertyDefinitionException([Localizable(false)] string message)
        : base(message)
    {
        ThrowIf.Argument.IsNull(message, nameof(message));
    }
}
