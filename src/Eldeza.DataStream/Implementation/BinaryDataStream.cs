using System;
using System.IO;

namespace Eldeza.DataStream.Implementation
{
    /// <summary>
    /// Двоичный поток данных: значения подряд, в порядке записи (строки с длиной впереди, числа
    /// в порядке байтов от младшего). Значения типов из схемы типов он не пишет: для них нужна
    /// схема типов модели, которой в сборке нет
    /// </summary>
    internal sealed class BinaryDataStream : IDataStream
    {
        public BinaryDataStream(Stream stream)
        {
            Guard.ThrowIf.Argument.IsNull(stream, nameof(stream));

            _stream = stream;
            _reader = new BinaryReader(stream);
        }

        public long Position => _stream.Position;

        public long Length => _stream.Length;

        public void SerializeBool(bool value) => Writer.Write(value);

        public bool DeserializeBool() => _reader.ReadBoolean();

        public void SerializeByte(byte value) => Writer.Write(value);

        public byte DeserializeByte() => _reader.ReadByte();

        public void SerializeInt(int value) => Writer.Write(value);

        public int DeserializeInt() => _reader.ReadInt32();

        public void SerializeUInt(uint value) => Writer.Write(value);

        public uint DeserializeUInt() => _reader.ReadUInt32();

        public void SerializeLong(long value) => Writer.Write(value);

        public long DeserializeLong() => _reader.ReadInt64();

        public void SerializeString(string value) => Writer.Write(value);

        public string DeserializeString() => _reader.ReadString();

        public void SerializeGuid(Guid value) => Writer.Write(value.ToByteArray());

        public Guid DeserializeGuid() => new Guid(_reader.ReadBytes(GuidSize) is { Length: GuidSize } bytes
            ? bytes
            : throw new EndOfStreamException());

        public void SerializeCustomType(Type type, object value) =>
            throw new NotSupportedException($"The type {type} needs the model's type definition schema");

        public object DeserializeCustomType(Type type) =>
            throw new NotSupportedException($"The type {type} needs the model's type definition schema");

        public void SeekToBegin() => _stream.Seek(0, SeekOrigin.Begin);

        public void TrimLengthToCurrentPosition() => _stream.SetLength(_stream.Position);

        public void Flush() => _writer?.Flush();

        public void Dispose()
        {
            _writer?.Flush();
            _stream.Dispose();
        }

        private const int GuidSize = 16;

        private readonly Stream _stream;
        private readonly BinaryReader _reader;

        /// <summary>
        /// Писатель создаётся при первой записи: поток файла, открытого только для чтения, писателя не принимает
        /// </summary>
        private BinaryWriter Writer => _writer ??= new BinaryWriter(_stream);

        private BinaryWriter? _writer;
    }
}
