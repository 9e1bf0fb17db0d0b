namespace Eldeza.DialogExtensions;

/// <summary>
/// The file chosen in a file dialog: its path, and whether a file stands there.
/// </summary>
public sealed class SelectedFileDescriptor
{
    public SelectedFileDescriptor(string path, bool fileExists)
    {
        Guard.ThrowIf.Argument.IsNull(path, nameof(path));

        Path = path;
        FileExists = fileExists;
    }

    public string Path { get; }

    /// <summary>
    /// False also when the path is too long for the file system to reach it.
    /// </summary>
    public bool FileExists { get; }
}
