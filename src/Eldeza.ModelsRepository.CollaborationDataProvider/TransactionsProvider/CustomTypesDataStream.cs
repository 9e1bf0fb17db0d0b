/*
 * Wraps another data stream so values of the model's custom types can be written and read as a
 * byte count followed by the serializer's bytes. Reading takes the count back first, so it knows
 * how many bytes to collect before deserializing. Every primitive read and write, positioning,
 * trimming and flushing goes straight to the wrapped stream, so the wrapper and the wrapped stream
 * share one position. Disposing the wrapper disposes the wrapped stream as well.
 */
using Eldeza.CommonValueObjects;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.TransactionsProvider
{
    /// <summary>
    /// A data stream that writes values of the model's types, through the custom type serializer of the type definition
    /// schema, as their length and bytes; everything else goes to the wrapped stream.
    /// </summary>
    internal sealed class CustomTypesDataStream : IDataStream
    {
        private readonly IDataStream _dataStream;
        private readonly IConcurrentCustomTypeSerializer _customTypeSerializer;

        public CustomTypesDataStream(IDataStream dataStream, IConcurrentCustomTypeSerializer customTypeSerializer)
        {
            Guard.ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            Guard.ThrowIf.Argument.IsNull(customTypeSerializer, nameof(customTypeSerializer));

            _dataStream = dataStream;
            _customTypeSerializer = customTypeSerializer;
        }

        public long Position => _dataStream.Position;

        public long Length => _dataStream.Length;

        /// <summary>
        /// For example, a value that serializes to 3 bytes is written as the int 3 followed by
        /// those 3 bytes, with one SerializeByte call for each.
        /// </summary>
        public void SerializeCustomType(Type type, object value)
        {
            var bytes = _customTypeSerializer.Serialize(new TypedObject(value, type));
            _dataStream.SerializeInt(bytes.Length);
            foreach (var b in bytes)
            {
                _dataStream.SerializeByte(b);
            }
        }

        /// <summary>
        /// Must mirror SerializeCustomType exactly: count first, then that many bytes. A count of
        /// zero hands an empty array to the serializer, and a negative count makes the array
        /// allocation throw.
        /// </summary>
        public object DeserializeCustomType(Type type)
        {
            var bytes = new byte[_dataStream.DeserializeInt()];
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] = _dataStream.DeserializeByte();
            }

            return _customTypeSerializer.Deserialize(new DtoTypedObject(bytes, type));
        }

        public void SerializeBool(bool value) => _dataStream.SerializeBool(value);

        public bool DeserializeBool() => _dataStream.DeserializeBool();

        public void SerializeByte(byte value) => _dataStream.SerializeByte(value);

        public byte DeserializeByte() => _dataStream.DeserializeByte();

        public void SerializeInt(int value) => _dataStream.SerializeInt(value);

        public int DeserializeInt() => _dataStream.DeserializeInt();

        public void SerializeUInt(uint value) => _dataStream.SerializeUInt(value);

        public uint DeserializeUInt() => _dataStream.DeserializeUInt();

        public void SerializeLong(long value) => _dataStream.SerializeLong(value);

        public long DeserializeLong() => _dataStream.DeserializeLong();

        public void SerializeString(string value) => _dataStream.SerializeString(value);

        public string DeserializeString() => _dataStream.DeserializeString();

        public void SerializeGuid(Guid value) => _dataStream.SerializeGuid(value);

        public Guid DeserializeGuid() => _dataStream.DeserializeGuid();

        public void SeekToBegin() => _dataStream.SeekToBegin();

        public void TrimLengthToCurrentPosition() => _dataStream.TrimLengthToCurrentPosition();

        public void Flush() => _dataStream.Flush();

        /// <summary>
        /// The wrapped stream is disposed too, so it must not be used after this wrapper is
        /// disposed.
        /// </summary>
        public void Dispose() => _dataStream.Dispose();
    }
}
