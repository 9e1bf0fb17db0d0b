/*
 * Pairs a project command description with a project document command, null-checking both. The
 * constructor's projectCommand argument is stored as ProjectDocumentCommand and exposed as
 * IProjectDocumentCommand rather than as the generic type.
 */
namespace Eldeza.CadCommands.Implementation.Project
{
    internal sealed class ConcurrentProjectDocumentCadCommandProvider<TProjectDocumentCommand>
        :
        IConcurrentProjectDocumentCadCommandProvider<TProjectDocumentCommand>
        where TProjectDocumentCommand : IProjectDocumentCommand
    {
        public ConcurrentProjectDocumentCadCommandProvider(
            ProjectCadCommandDescription commandDescription,
            TProjectDocumentCommand projectCommand)
        {
            Guard.ThrowIf.Argument.IsNull(commandDescription);
            Guard.ThrowIf.Argument.IsNull(projectCommand);

            CommandDescription = commandDescription;
            ProjectDocumentCommand = projectCommand;
        }

        public ProjectCadCommandDescription CommandDescription { get; }

        /// <summary>
        /// Holds the constructor's projectCommand argument unchanged.
        /// </summary>
        public IProjectDocumentCommand ProjectDocumentCommand { get; }
    }
}
