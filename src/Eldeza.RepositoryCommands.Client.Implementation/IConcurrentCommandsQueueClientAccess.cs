namespace Eldeza.RepositoryCommands.Client.Implementation;

/// <summary>
/// The clients' side of the commands queue: they add the commands they send.
/// </summary>
internal interface IConcurrentCommandsQueueClientAccess
{
    void AddMessage(SendCommandEventArgs message);
}
