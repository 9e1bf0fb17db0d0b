namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// The helper-process side of the pipe transfer: writes <b>to</b> the server and reads <b>from</b> it.
/// </summary>
public interface IClientDataTransferThroughPipe
{
    /// <summary>
    /// Connects to the server's pipe and sends the object; gives up silently when no server
    /// connects in time.
    /// </summary>
    Task WriteDataAsync(PipeName pipeName, object dataToWrite, CancellationToken cancellationToken);

    /// <summary>
    /// Connects to the server's pipe and reads one object; null when no server connects in time.
    /// </summary>
    Task<object?> ReadDataAsync(PipeName pipeName, CancellationToken cancellationToken);
}
