/*
 * Exception for an unregistered command whose message reads "Group: {group}, Name: {name}"; null
 * for either part is rejected.
 */
namespace Eldeza.CadCommands.Implementation.Exceptions;

[Serializable]
public sealed class CommandNotRegisteredException : Exception
{

    public CommandNotRegisteredException(string commandGroup, string commandName)
        : base($"Group: {commandGroup}, Name: {commandName}")
    {
        Guard.ThrowIf.Argument.IsNull(commandGroup);
        Guard.ThrowIf.Argument.IsNull(commandName);
    }
}
