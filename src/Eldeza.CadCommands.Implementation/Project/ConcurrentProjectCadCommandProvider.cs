/*
 * Pairs a project command description with the command instance that implements it, null-checking
 * both; the instance is typed by TProjectCommand but exposed as IProjectCommand.
 */
namespace Eldeza.CadCommands.Implementation.Project
{
    internal sealed class ConcurrentProjectCadCommandProvider<TProjectCommand>
        :
        IConcurrentProjectCadCommandProvider<TProjectCommand>
        where TProjectCommand : IProjectCommand
    {
        public ConcurrentProjectCadCommandProvider(
            ProjectCadCommandDescription commandDescription,
            TProjectCommand projectCommand)
        {
            Guard.ThrowIf.Argument.IsNull(commandDescription);
            Guard.ThrowIf.Argument.IsNull(projectCommand);

            CommandDescription = commandDescription;
            ProjectCommand = projectCommand;
        }

        public ProjectCadCommandDescription CommandDescription { get; }

        /// <summary>
        /// Returns the same instance passed to the constructor, seen through the interface.
        /// </summary>
        public IProjectCommand ProjectCommand { get; }
    }
}
