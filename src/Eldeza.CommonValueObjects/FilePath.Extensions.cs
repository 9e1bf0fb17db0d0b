namespace Eldeza.CommonValueObjects;

public sealed partial class FilePath
{
    /// <summary>
    /// Checks the extension (with its dot, e.g. ".dwg") against those of the kind, ignoring case;
    /// a kind with no listed extensions accepts none.
    /// </summary>
    public static bool IsExtensionValid(string providedExtension, FileExtensions extensions)
    {
        return ExtensionsCollections.TryGetValue(extensions, out var allowed)
               && allowed!.Contains(providedExtension, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The open-file dialog's filter of the path's extensions (e.g. "*.dwg|*.dwg"); a kind with no listed extensions
    /// shows every file.
    /// </summary>
    public string GetMask()
    {
        var patterns = ExtensionsCollections.TryGetValue(Extensions, out var allowed)
            ? string.Join(";", allowed!.Select(extension => "*" + extension))
            : "*.*";
        return $"{patterns}|{patterns}";
    }
}
