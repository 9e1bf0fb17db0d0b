namespace Eldeza.CadCommands.Implementation.Project;

/// <summary>
/// The provider of one project document command type; the type registrator registers it closed over that type.
/// </summary>
internal interface IConcurrentProjectDocumentCadCommandProvider<TProjectDocumentCommand> : IConcurrentProjectDocumentCadCommandProvider
    where TProjectDocumentCommand : IProjectDocumentCommand
{
}
