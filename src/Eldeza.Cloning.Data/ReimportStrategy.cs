namespace Eldeza.Cloning.Data;

/// <summary>
/// How a root object that already stands (deprecated) in the destination is taken on reimport.
/// </summary>
public enum ReimportStrategy
{
    /// <summary>
    /// The existing object is taken as the copy and filled again.
    /// </summary>
    Reimport,

    /// <summary>
    /// The existing object is restored with its children first, then taken as the translation.
    /// </summary>
    ReimportWithTransparentDeprecatedRestore
}
