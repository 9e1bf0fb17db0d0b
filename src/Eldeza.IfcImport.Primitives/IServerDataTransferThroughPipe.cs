namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// The plug-in side of the pipe transfer: waits for the helper process and reads from or writes
/// to it.
/// </summary>
public interface IServerDataTransferThroughPipe
{
    /// <summary>
    /// Waits for the client and sends the object; false when cancelled or not sent.
    /// </summary>
    Task<bool> WriteDataAsync(PipeName pipeName, object dataToWrite, CancellationToken cancellationToken);

    /// <summary>
    /// Waits for the client and reads one object; null when cancelled or nothing was sent.
    /// </summary>
    Task<object?> ReadDataAsync(PipeName pipeName, CancellationToken cancellationToken);
}
