/*
 * Exception carrying a command name as its message; the project registers pass "group.name"
 * strings when a command repeats.
 */
using System.ComponentModel;

namespace Eldeza.CadCommands.Implementation.Exceptions;

[Serializable]
public sealed class CommandAlreadyRegisteredException : Exception
{
    public CommandAlreadyRegisteredException(
        [Localizable(false)] string commandName)
        : base(commandName)
    {
        Guard.ThrowIf.Argument.IsNull(commandName);
    }
}
