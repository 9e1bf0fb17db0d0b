/*
 * Holds only a project command description, with no command attached; its constructor is internal,
 * and DummyCommandTypeRegistratorBase creates instances from attributed types.
 */
namespace Eldeza.CadCommands.Implementation.Project
{
    internal sealed class ConcurrentProjectDummyCadCommandProvider : IConcurrentProjectDummyCadCommandProvider
    {
        internal ConcurrentProjectDummyCadCommandProvider(ProjectCadCommandDescription commandDescription)
        {
            Guard.ThrowIf.Argument.IsNull(commandDescription);

            CommandDescription = commandDescription;
        }

        public ProjectCadCommandDescription CommandDescription { get; }
    }
}
