using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Represents a base name of the named pipes used to transfer data between the client and the server.
/// </summary>
/// <remarks>
/// Logic:
/// (1) The client asynchronously sends and gets data through the data pipe.
/// (2) In meanwhile, the server tries to connect and write data to the named pipe to transfer data.
/// As a result the data transfer doesn't block the client.
/// </remarks>
[PublicAPI]
public sealed class PipeName
{
    private const string PrefixTransferDataToClient = "TransferToClient-";
    private const string PrefixTransferDataFromClient = "TransferFromClient-";

    public PipeName(string pipeName)
    {
        ThrowIf.Argument.IsNullOrEmpty(pipeName);

        BaseName = pipeName;
    }

    /// <summary>
    /// Gets the pipe name to transfer data to the client.
    /// </summary>
    public string TransferDataToClient => $"{PrefixTransferDataToClient}{BaseName}";

    /// <summary>
    /// Gets the pipe name to transfer data from the client.
    /// </summary>
    public string TransferDataFromClient => $"{PrefixTransferDataFromClient}{BaseName}";

    /// <summary>
    /// Gets the pipe's base name.
    /// </summary>
    public string BaseName { get; }
}
