using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using JetBrains.Annotations;

using Prisarix.Common.Guard;

using System.IO.Pipes;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Represents a server that transfers data through a named pipe.
/// It transfers data <b>to</b> the client and reads data <b>from</b> the client.
/// The class is opposite to <see cref="ClientDataTransferThroughPipe" /> that acts as a client.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
[PublicAPI]
public sealed class ServerDataTransferThroughPipe : DataTransferThroughPipe, IServerDataTransferThroughPipe
{
    /// <inheritdoc />
    public async Task<bool> WriteDataAsync(PipeName pipeName, object dataToWrite, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(pipeName);
        ThrowIf.Argument.IsNull(dataToWrite);

        // the server will send data to the client
        // so we are opening the pipe TransferDataToClient for writing
        await using var pipeServer =
            new NamedPipeServerStream(pipeName.TransferDataToClient, PipeDirection.Out, 1, PipeTransmissionMode.Byte,
                PipeOptions.Asynchronous | PipeOptions.CurrentUserOnly);
        if (!await TryConnectAsync(pipeServer, cancellationToken).ConfigureAwait(false))
        {
            return false;
        }

        return await WriteDataAsync(pipeServer, dataToWrite, cancellationToken)
            .ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<object?> ReadDataAsync(PipeName pipeName, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(pipeName);

        // the server will receive data from the client
        // so we are opening the pipe as sending (from client) as TransferDataFromClient
        await using var pipeServer =
            new NamedPipeServerStream(pipeName.TransferDataFromClient, PipeDirection.In, 1, PipeTransmissionMode.Byte,
                PipeOptions.Asynchronous | PipeOptions.CurrentUserOnly);

        if (!await TryConnectAsync(pipeServer, cancellationToken).ConfigureAwait(false))
        {
            return null;
        }

        return await ReadDataAsync(pipeServer, cancellationToken).ConfigureAwait(false);
    }

    private static async Task<bool> TryConnectAsync(NamedPipeServerStream pipeServer,
        CancellationToken cancellationToken)
    {
        try
        {
            // The server waits for the connection.
            await pipeServer.WaitForConnectionAsync(cancellationToken).ConfigureAwait(false);
        }
        catch (AggregateException exception)
        {
            exception.Handle(static ex => ex is TaskCanceledException);
            return false;
        }
        catch (OperationCanceledException)
        {
            return false;
        }

        return true;
    }
}
