namespace Eldeza.RepositoryCommands.Client.Implementation;

/// <summary>
/// Gives each sent command the id its response is matched by.
/// </summary>
internal interface IConcurrentRepositoryCommandsGuidGenerator
{
    Guid GenerateCommandId();
}
