namespace Eldeza.CommonValueObjects;

public sealed partial class FilePath
{
    /// <summary>
    /// Checks the extension (with its dot, e.g. ".dwg") against those of the kind, ignoring case;
    /// a kind with no listed extensions accepts none.
    /// </summary>
    private static bool IsExtensionValid(string providedExtension, FileExtensions extensions)
    {
        return ExtensionsCollections.TryGetValue(extensions, out var allowed)
               && allowed!.Contains(providedExtension, StringComparer.OrdinalIgnoreCase);
    }
}
