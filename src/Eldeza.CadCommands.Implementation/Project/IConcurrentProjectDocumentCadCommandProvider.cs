namespace Eldeza.CadCommands.Implementation.Project;

/// <summary>
/// A project document command with its description, resolved in the project scope; the project document command
/// register hands each one to the host through the command mapper.
/// </summary>
internal interface IConcurrentProjectDocumentCadCommandProvider
{
    ProjectCadCommandDescription CommandDescription { get; }

    IProjectDocumentCommand ProjectDocumentCommand { get; }
}
