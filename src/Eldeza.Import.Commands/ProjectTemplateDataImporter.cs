/*
 * Builds a command that imports objects from the current project's template into a new repository
 * and sends it while the importer is being constructed. The class is registered per matching
 * project lifetime scope.
 */
namespace Eldeza.Import.Commands;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;



[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ProjectTemplateDataImporter
{
    public ProjectTemplateDataImporter (IProjectConfiguration currentProject, IConcurrentRepositoryCommandsClient commandsClient)
    {
        #region Предусловия

        Guard.ThrowIf.Argument.IsNull(currentProject, nameof(currentProject));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

        // A missing template location is treated as a normal case: the constructor returns early
        // and sends no command.
        if (currentProject.TemplateProjectLocation is null)
        {
            return;
        }

        #endregion

        var templatePath = currentProject.TemplateProjectLocation.FullPath;
        var command = new ImportObjectsFromExternalToNewRepositoryCommand(templatePath);
        // The send happens inside the constructor, so resolving this class in a project scope is
        // what starts the import.
        commandsClient.SendCommand(command);
    }
}
