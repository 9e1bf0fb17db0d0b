using JetBrains.Annotations;

using Prisarix.Common.Guard;

using System.IO.Pipes;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Eldeza.IfcImport.Primitives;

/// <summary>
/// Base class to transfer data between client and server through a named pipe.
/// </summary>
public abstract class DataTransferThroughPipe
{
    private const int MessageChunkSize = 0x00_00_28_00;
    private const int LengthHeaderSize = sizeof(int);

    /// <summary>
    /// Sends an object to the pipe stream.
    /// </summary>
    /// <param name="pipeStream"> The pipe stream. </param>
    /// <param name="dataToWrite">An object to <see cref="BinaryFormatter.Serialize(Stream, object)" />.</param>
    /// <param name="cancellationToken"> <see cref="CancellationToken" /> </param>
    /// <returns> True if the data is sent; otherwise false. </returns>
    protected async Task<bool> WriteDataAsync(PipeStream pipeStream, object dataToWrite, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(pipeStream);
        ThrowIf.Argument.IsNull(dataToWrite);

        if (!pipeStream.IsConnected)
        {
            return false;
        }

        // serialize
        var data = GetByteData(dataToWrite);

        // write length/count
        var countBuffer = BitConverter.GetBytes(data.Length);
        await pipeStream.WriteAsync(countBuffer, 0, LengthHeaderSize, cancellationToken).ConfigureAwait(false);

        // write data
        await pipeStream.WriteAsync(data, 0, data.Length, cancellationToken).ConfigureAwait(false);

        if (cancellationToken.IsCancellationRequested)
        {
            return false;
        }

        // Draining is a Windows pipe operation; on Unix the pipe is a socket whose written data
        // stays readable after the writer closes.
        if (OperatingSystem.IsWindows())
        {
            pipeStream.WaitForPipeDrain();
        }

        return true;
    }

    /// <summary>
    /// Reads an object from the pipe stream.
    /// </summary>
    /// <param name="pipeStream"> The pipe stream. </param>
    /// <param name="cancellationToken"> <see cref="CancellationToken" /> </param>
    /// <returns> A data object received in the stream when it is ready to read. </returns>
    protected async Task<object?> ReadDataAsync(PipeStream pipeStream, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(pipeStream);
        if (!pipeStream.IsConnected)
        {
            return null;
        }

        object? data = null;

        // length header
        var lengthHeader = new byte[LengthHeaderSize];
        var bytesReadTotal = 0;
        while (bytesReadTotal < LengthHeaderSize)
        {
            var bytesRead = await pipeStream
                .ReadAsync(lengthHeader, bytesReadTotal, LengthHeaderSize - bytesReadTotal, cancellationToken)
                .ConfigureAwait(false);
            if (bytesRead == 0)
            {
                return null;
            }

            bytesReadTotal += bytesRead;
        }

        var length = BitConverter.ToInt32(lengthHeader, 0);

        // actual data
        await using var memoryStream = new MemoryStream(length);
        int bytesReadInRead;

        var chunkBuffer = new byte[MessageChunkSize];
        while ((bytesReadInRead = await pipeStream
                   .ReadAsync(chunkBuffer, 0, MessageChunkSize, cancellationToken).ConfigureAwait(false)) > 0)
        {
            await memoryStream.WriteAsync(chunkBuffer, 0, bytesReadInRead, cancellationToken)
                .ConfigureAwait(false);
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return null;
        }

        // deserialize
        if (memoryStream.Length > 0)
        {
            // seek back to the beginning
            memoryStream.Position = 0;

            var binaryFormatter = new BinaryFormatter { Binder = new TransferredTypesBinder() };
            data = binaryFormatter.Deserialize(memoryStream);
        }

        return data;
    }

    /// <summary>
    /// Converts an object to a byte array.
    /// </summary>
    /// <param name="dataToSend"> The object to serialize. </param>
    private static byte[] GetByteData(object dataToSend)
    {
        var bf = new BinaryFormatter();
        using var ms = new MemoryStream();

        bf.Serialize(ms, dataToSend);
        return ms.ToArray();
    }

    /// <summary>
    /// Lets the formatter create only the types the two ends send one another: the types of the assembly both ends
    /// take these data objects from, primitives, strings, enums and plain values, the runtime's collections and
    /// arrays of these, and exceptions (the helper's error answer). Any other type in the peer's data is refused.
    /// </summary>
    private sealed class TransferredTypesBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            var type = Type.GetType($"{typeName}, {assemblyName}");
            if (type is null || !IsTransferred(type))
            {
                throw new SerializationException($"The type '{typeName}, {assemblyName}' is not sent through the pipe.");
            }

            return type;
        }

        private static bool IsTransferred(Type type)
        {
            if (type.HasElementType)
            {
                return IsTransferred(type.GetElementType()!);
            }

            if (type.IsConstructedGenericType && !type.GenericTypeArguments.All(IsTransferred))
            {
                return false;
            }

            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(Guid) || type == typeof(DateTime) || type == typeof(TimeSpan)
                || type.IsConstructedGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>)
                || type.Assembly == typeof(DataTransferThroughPipe).Assembly
                || typeof(Exception).IsAssignableFrom(type)
                || type.Assembly == typeof(object).Assembly
                && type.Namespace is "System.Collections" or "System.Collections.Generic" or "System.Collections.ObjectModel";
        }
    }
}
