/*
 * Serializable file path record whose Path is kept non-null: it starts empty, and both the
 * constructor and the setter reject null.
 */
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoFilePath
{
    private string _path;

    public DtoFilePath()
        => _path = string.Empty;

    public DtoFilePath(string path, int extension)
    {
        ThrowIf.Argument.IsNull(path);

        _path = path;
        Extensions = extension;
    }

    public string Path
    {
        get => _path;
        set
        {
            ThrowIf.Argument.IsNull(value);

            _path = value;
        }
    }

    /// <summary>
    /// Plain int with no check; any value round-trips unchanged.
    /// </summary>
    public int Extensions { get; set; }
}
