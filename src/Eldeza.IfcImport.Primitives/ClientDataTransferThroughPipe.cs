/*
 * Client end of the local named-pipe exchange: each call opens a one-way pipe, connects within
 * five seconds, and passes the connected stream to the base class, which writes or reads a
 * length-prefixed serialized object. Writes use the TransferDataFromClient name and reads use
 * TransferDataToClient, so the server must already be listening on the matching name. A connect
 * timeout is not thrown: a write then just returns and a read returns null.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using JetBrains.Annotations;

using Prisarix.Common.Guard;

using System.IO.Pipes;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Represents a client that transfers data through a named pipe. The client transfers data <b>to</b> the server and
/// reads data <b>from</b> the server. The class is opposite to <see cref="ServerDataTransferThroughPipe" />.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
[PublicAPI]
public sealed class ClientDataTransferThroughPipe : DataTransferThroughPipe, IClientDataTransferThroughPipe
{
    private const string ServerName = ".";
    /// <summary>
    /// Milliseconds given to ConnectAsync; cancelling the token still raises
    /// OperationCanceledException, which is not caught here.
    /// </summary>
    private const int Timeout = 5_000;

    /// <inheritdoc />
    public async Task WriteDataAsync(PipeName pipeName, object dataToWrite, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(pipeName);
        ThrowIf.Argument.IsNull(dataToWrite);

        await using var pipeClient = new NamedPipeClientStream(ServerName, pipeName.TransferDataFromClient,
            PipeDirection.Out, PipeOptions.CurrentUserOnly);
        try
        {
            await pipeClient.ConnectAsync(Timeout, cancellationToken).ConfigureAwait(false);
        }
        catch (TimeoutException)
        {
            return;
        }

        await WriteDataAsync(pipeClient, dataToWrite, cancellationToken).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<object?> ReadDataAsync(PipeName pipeName, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(pipeName);

        await using var pipeClient = new NamedPipeClientStream(ServerName, pipeName.TransferDataToClient,
            PipeDirection.In, PipeOptions.CurrentUserOnly);
        try
        {
            await pipeClient.ConnectAsync(Timeout, cancellationToken).ConfigureAwait(false);
        }
        catch (TimeoutException)
        {
            // The caller cannot tell this null from the base method's null for a closed or empty
            // stream.
            return null;
        }

        return await ReadDataAsync(pipeClient, cancellationToken).ConfigureAwait(false);
    }
}
