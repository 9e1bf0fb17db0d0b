/*
 * Empty notice that a command was added to the queue.
 */
namespace Eldeza.RepositoryCommands.Client.Implementation
{
    internal sealed class MessageAddedEventArgs : EventArgs
    {
    }
}
