namespace Eldeza.CadCommands.Implementation.Project;

/// <summary>
/// The provider of one project command type; the type registrator registers it closed over that type.
/// </summary>
internal interface IConcurrentProjectCadCommandProvider<TProjectCommand> : IConcurrentProjectCadCommandProvider
    where TProjectCommand : IProjectCommand
{
}
