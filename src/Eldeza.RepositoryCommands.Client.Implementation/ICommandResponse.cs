using System.Diagnostics.CodeAnalysis;

namespace Eldeza.RepositoryCommands.Client.Implementation;

/// <summary>
/// A handler's answer to a command: its result, or the exception that kept it from one.
/// </summary>
internal interface ICommandResponse
{
    bool TryGetResult([MaybeNullWhen(false)] out ICommandResult result, [MaybeNullWhen(true)] out Exception failException);
}
