/*
 * Writes primitives in call order into a list that GetJson emits as one JSON array, and reads them
 * back from such an array in the same order. The parameterless constructor gives a writer; the
 * string constructor fills the read buffer, so reads must mirror the write sequence exactly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.Json;
using Eldeza.DataStream;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Serialization;

[Localizable(false)]
internal sealed class JsonPrimitiveSerializer : IPrimitiveSerializer
{
	private readonly List<object> _writeBuffer = [];
	private readonly JsonElement[]? _readBuffer;
	private int _readIndex;

	public JsonPrimitiveSerializer()
	{
	}

	public JsonPrimitiveSerializer(string json)
	{
		Guard.ThrowIf.Argument.IsNull(json);

		// An empty string skips the JSON parser and yields an empty buffer, so the first read
		// throws.
		if (string.IsNullOrEmpty(json))
		{
			_readBuffer = [];
		}
		else
		{
			// A JSON null literal deserializes to null and also becomes an empty buffer.
			_readBuffer = JsonSerializer.Deserialize<JsonElement[]>(json) ?? [];
		}

		_readIndex = 0;
	}

	public string GetJson() => JsonSerializer.Serialize(_writeBuffer);

	public void SerializeBool(bool value) => _writeBuffer.Add(value);

	public void SerializeByte(byte value) => _writeBuffer.Add(value);

	public void SerializeInt(int value) => _writeBuffer.Add(value);

	public void SerializeUInt(uint value) => _writeBuffer.Add(value);

	public void SerializeLong(long value) => _writeBuffer.Add(value);

	public void SerializeString(string value)
	{
		Guard.ThrowIf.Argument.IsNull(value);

		_writeBuffer.Add(value);
	}

	public void SerializeGuid(Guid value) => _writeBuffer.Add(value);

	public bool DeserializeBool() => GetNextElement().GetBoolean();

	public byte DeserializeByte() => GetNextElement().GetByte();

	public int DeserializeInt() => GetNextElement().GetInt32();

	public uint DeserializeUInt() => GetNextElement().GetUInt32();

	public long DeserializeLong() => GetNextElement().GetInt64();

	/// <summary>
	/// A JSON null element reads back as an empty string.
	/// </summary>
	public string DeserializeString() => GetNextElement().GetString() ?? string.Empty;

	public Guid DeserializeGuid() => GetNextElement().GetGuid();

	private JsonElement GetNextElement()
	{
		// A null buffer means the instance was built for writing.
		if (_readBuffer is null || _readIndex >= _readBuffer.Length)
		{
			throw new InvalidOperationException("No more elements to deserialize from the provided JSON string.");
		}

		return _readBuffer[_readIndex++];
	}
}
