/*
 * Deletes a repository's directory and everything in it from the file system, and reports the
 * result as a fallible output with no payload. A missing directory or any exception from the
 * delete becomes a failure, with a localized message that names the repository and the reason.
 * Every path that gets past the null check returns true.
 */
using System;
using System.IO;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

using Strings = Eldeza.Editor.Basic.Reactors.Resources.Strings;


namespace Eldeza.Editor.Basic.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDeleteRepositoryFromFileSystemCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, DeleteRepositoryFromFileSystemCommand>
{
    #region IConcurrentCommandHandler<NoOutput, DeleteRepositoryFromFileSystemCommand>, Members

    /// <inheritdoc />
    public Boolean TryHandle(DeleteRepositoryFromFileSystemCommand input, out IFallibleCommandOutput<EmptyOutput> output)
    {
        Guard.ThrowIf.Argument.IsNull(input, nameof(input));

        // Only the directory from the repository location is used for the delete, and the
        // repository name appears only in failure messages.
        String directory = input.RepositoryLocation.Directory;

        // A missing directory is reported as a failure, not as success, so the caller knows
        // nothing was deleted.
        if (!Directory.Exists(directory))
        {
            String message = Strings.FailedToClearRepositoryFilesForTheReason(input.RepositoryName, Strings.FailedToFindProjectDirectory);

            output = FallibleCommandOutput.Fail(message);

            return true;
        }

        try
        {
            // A recursive delete can stop partway, so some files may already be gone when it
            // fails.
            Directory.Delete(directory, recursive: true);
        }
        catch (Exception)
        {
            // Every exception type gets this same generic reason, so details of the original
            // exception are not passed on.
            String message = Strings.FailedToClearRepositoryFilesForTheReason(input.RepositoryName, Strings.FailedToDeleteProjectDirectoryOrSomeOfItsContents);

            output = FallibleCommandOutput.Fail(message);

            return true;
        }

        output = FallibleCommandOutput.Success();

        return true;
    }
    #endregion
}
