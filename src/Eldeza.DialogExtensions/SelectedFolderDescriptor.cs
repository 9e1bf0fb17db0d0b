namespace Eldeza.DialogExtensions;

/// <summary>
/// The folder chosen in a folder dialog: its path, and whether a folder stands there.
/// </summary>
public sealed class SelectedFolderDescriptor
{
    public SelectedFolderDescriptor(string path, bool directoryExists)
    {
        Guard.ThrowIf.Argument.IsNull(path, nameof(path));

        Path = path;
        DirectoryExists = directoryExists;
    }

    public string Path { get; }

    /// <summary>
    /// False also when the path is too long for the file system to reach it.
    /// </summary>
    public bool DirectoryExists { get; }
}
