namespace Eldeza.CadCommands.Implementation.Project;

/// <summary>
/// A project command with its description, resolved in the project scope; the project command
/// register hands each one to the host through the command mapper.
/// </summary>
internal interface IConcurrentProjectCadCommandProvider
{
    ProjectCadCommandDescription CommandDescription { get; }

    IProjectCommand ProjectCommand { get; }
}
