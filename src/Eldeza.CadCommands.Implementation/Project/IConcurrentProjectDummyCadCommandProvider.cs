namespace Eldeza.CadCommands.Implementation.Project;

/// <summary>
/// The description of a project command, known at application start before any project is open;
/// the command is offered to the host as a placeholder until a project provides its body.
/// </summary>
internal interface IConcurrentProjectDummyCadCommandProvider
{
    ProjectCadCommandDescription CommandDescription { get; }
}
