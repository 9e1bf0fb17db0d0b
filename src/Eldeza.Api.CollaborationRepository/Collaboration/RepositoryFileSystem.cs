/*
 * File-system side of the repository cache: existence means the repository file exists, and
 * deletion removes a whole directory tree.
 */
using System.ComponentModel;

namespace Eldeza.Api.CollaborationRepository.Collaboration;

[Localizable(false)]
internal sealed class RepositoryFileSystem : IRepositoryFileSystem
{
    public bool RepositoryExists(string repositoryFilePath)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(repositoryFilePath);
        return File.Exists(repositoryFilePath);
    }

    public void DeleteRepositoryDirectory(string repositoryDirectory)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(repositoryDirectory);
        
        // A missing directory is not an error; there is nothing to delete.
        if (!Directory.Exists(repositoryDirectory))
        {
            return;
        }

        DirectoryInfo directory = new DirectoryInfo(repositoryDirectory);
        // Clears attributes such as read-only on every file in the tree, because a recursive
        // Directory.Delete fails on read-only files.
        foreach (FileInfo file in directory.GetFiles("*", SearchOption.AllDirectories))
        {
            file.Attributes = FileAttributes.Normal;
        }

        Directory.Delete(repositoryDirectory, true);

        // Deletion is confirmed afterwards, and a directory that is still present is reported as
        // an IOException.
        if (Directory.Exists(repositoryDirectory))
        {
            throw new IOException(Resources.Refusals.RepositoryDirectoryStillExists);
        }
    }
}
