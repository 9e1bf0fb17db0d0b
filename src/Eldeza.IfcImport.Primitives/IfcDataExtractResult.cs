namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Outcome of one IFC helper command, sent back over the pipe in <see cref="IfcImportResult" />.
/// </summary>
public enum IfcDataExtractResult
{
    /// <summary>
    /// The command finished; the result carries its data.
    /// </summary>
    Done,

    /// <summary>
    /// The command failed; the result carries the exception and the additional information.
    /// </summary>
    Exception,

    /// <summary>
    /// The file's IFC schema is not supported; the result carries nothing else.
    /// </summary>
    Unsupported
}
