using Prisarix.Common.Guard;
using System;

namespace Eldeza.GraphicSymbol.EventArgs;

/// <summary>   
/// Аргументы события для отсуствующих метаданных для документа графического символа   
/// </summary>   
public sealed class GraphicSymbolMetaDataMissingEventArgs : System.EventArgs, IEquatable<GraphicSymbolMetaDataMissingEventArgs>
{
    /// <summary>   
    /// Инициализирует новый экземпляр <see cref="GraphicSymbolMetaDataMissingEventArgs"/>.   
    /// </summary>   
    /// <param name="documentPath">Путь документа</param>   
    /// <param name="metaDataFolder">Папка с метаданными</param>   
    public GraphicSymbolMetaDataMissingEventArgs(
        string documentPath,
        string metaDataFolder)
    {
        // Both paths are checked before assignment, so Equals and GetHashCode can call string
        // methods on them without null checks.
        ThrowIf.Argument.IsNull(documentPath);
        ThrowIf.Argument.IsNull(metaDataFolder);

        DocumentPath = documentPath;
        MetaDataFolder = metaDataFolder;
    }

    /// <summary>   
    /// Позволяет получить путь к документу   
    /// </summary>   
    public string DocumentPath { get; }

    /// <summary>   
    /// Позволяет получить папку с метаинформацией   
    /// </summary>   
    public string MetaDataFolder { get; }

    /// <inheritdoc />
    public bool Equals(GraphicSymbolMetaDataMissingEventArgs? other)
    {
        // A null argument is never equal; the reference check below only shortens the path for the
        // same instance.
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Ordinal comparison is case-sensitive, so paths differing only in letter case count as
        // different, and GetHashCode uses the same ordinal rule so equal objects hash alike.
        return string.Equals(DocumentPath, other.DocumentPath, StringComparison.Ordinal)
            && string.Equals(MetaDataFolder, other.MetaDataFolder, StringComparison.Ordinal);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is GraphicSymbolMetaDataMissingEventArgs other && Equals(other);

    /// <inheritdoc />
    public override int GetHashCode() => (DocumentPath.GetHashCode(StringComparison.Ordinal) * 397)
        ^ MetaDataFolder.GetHashCode(StringComparison.Ordinal);
}
