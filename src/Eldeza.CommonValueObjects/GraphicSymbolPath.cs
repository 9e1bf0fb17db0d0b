using Prisarix.Common.Guard;
using System;
using System.IO;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// Graphic symbol path. 
/// </summary>
public sealed class GraphicSymbolPath : IEquatable<GraphicSymbolPath>
{
    /// <summary>
    /// The constructor. 
    /// </summary>
    /// <param name="path">Path.</param>
    public GraphicSymbolPath(string path)
    {
        // Empty text is accepted, and Filename is then empty too.
        Guard.ThrowIf.Argument.IsNull(path);
        
        Path = path;
        // Fully qualified because the Path property hides System.IO.Path here. Computed once from
        // the stored text. A path ending in a separator yields an empty name.
        Filename = System.IO.Path.GetFileName(path);
    }

    /// <summary>
    /// Path.
    /// </summary>
    public string Path { get; }
    
    /// <summary>
    /// Filename.
    /// </summary>
    public string Filename { get; }
    
    /// <summary>
    /// Compares to paths.
    /// </summary>
    /// <param name="other">Other object.</param>
    public bool Equals(GraphicSymbolPath? other)
    {
        if (other == null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Filename derives from Path, so comparing Path alone is enough. The comparison is ordinal
        // and case-sensitive.
        return string.Equals(Path, other.Path, StringComparison.Ordinal);
    }
    
    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is GraphicSymbolPath other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode() => Path.GetHashCode(StringComparison.Ordinal);

    /// <inheritdoc />
    public override string ToString() => Path;
}
