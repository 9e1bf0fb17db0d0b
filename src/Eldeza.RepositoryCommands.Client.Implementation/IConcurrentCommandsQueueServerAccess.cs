using System.Diagnostics.CodeAnalysis;

namespace Eldeza.RepositoryCommands.Client.Implementation;

/// <summary>
/// The server's side of the commands queue: it takes the queued commands, oldest first.
/// </summary>
internal interface IConcurrentCommandsQueueServerAccess
{
    IEnumerable<SendCommandEventArgs> GetMessages();

    bool TryGetMessage([MaybeNullWhen(false)] out SendCommandEventArgs sendCommandEvent);
}
