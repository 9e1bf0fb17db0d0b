using JetBrains.Annotations;

using System.Diagnostics.CodeAnalysis;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Represents an IFC model file path.
/// </summary>
[PublicAPI]
public sealed record IfcModelFilePath
{
    private const string IfcExtension = ".ifc";

    private IfcModelFilePath(string fullPath)
    {
        FullPath = fullPath;
    }

    /// <summary>
    /// Gets the fully qualified path of the file.
    /// </summary>
    public string FullPath { get; }

    /// <summary>
    /// Tries to create a new instance of the <see cref="IfcModelFilePath" /> from file path with IFC file extension.
    /// </summary>
    /// <param name="path"> The path with IFC file extension (case-insensitive). </param>
    /// <param name="result">
    /// When this method returns, contains an instance of <see cref="IfcModelFilePath" /> if the <paramref name="path" />
    /// is valid; otherwise <see langword="null" />. This parameter is passed uninitialized; any value
    /// originally supplied in result will be overwritten.
    /// </param>
    /// <returns>
    /// <see langword="true" /> if the <paramref name="path" /> is a valid IFC file path and an instance of
    /// the <see cref="IfcModelFilePath" /> is created; otherwise, false.
    /// </returns>
    /// <remarks>
    /// This method does not validate if the path exists.
    /// Trailing white spaces result in an invalid path.
    /// </remarks>
    public static bool TryCreate(string path, [MaybeNullWhen(false)] out IfcModelFilePath result)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            result = null;
            return false;
        }

        if (!string.Equals(Path.GetExtension(path), IfcExtension, StringComparison.OrdinalIgnoreCase))
        {
            result = null;
            return false;
        }

        result = new IfcModelFilePath(path);
        return true;
    }
}
