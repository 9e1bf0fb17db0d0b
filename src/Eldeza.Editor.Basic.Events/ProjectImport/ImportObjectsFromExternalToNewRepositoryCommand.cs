/*
 * Carries only the path of an external project for a fallible command whose output is EmptyOutput.
 */
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.ProjectImport;

public sealed class ImportObjectsFromExternalToNewRepositoryCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public ImportObjectsFromExternalToNewRepositoryCommand(string externalProjectPath)
    {
        // Only null is rejected, so an empty path string gets through.
        Guard.ThrowIf.Argument.IsNull(externalProjectPath, nameof(externalProjectPath));
        ExternalProjectPath = externalProjectPath;
    }

    public string Name => Resources.Strings.ImportObjectsFromExternalRepositoryCommand;

    public string ExternalProjectPath { get; }
}
