/*
 * Lets a CAD database filer act as the primitive serializer used for BIM data. Some types are
 * stored in a wider filer type: byte goes in as Int32, uint as Int64, and Guid as text. Each read
 * returns a fixed default (zero, an empty string or an empty Guid) when the filer reports failure,
 * instead of throwing. Values must therefore be read in the same order and with the same methods
 * they were written with.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Обертка над <see cref="IDbFiler"/>, которая позволяет его использовать для сериализации BIM данных.
/// </summary>
public sealed class DbFilerWrapper : Eldeza.DataStream.IPrimitiveSerializer
{
    /// <summary>
    /// Оборачиваемый объект чтения/записи.
    /// </summary>
    private readonly IDbFiler _dbFiler;

    /// <inheritdoc cref="DbFilerWrapper"/>
    public DbFilerWrapper(IDbFiler dbFiler)
    {
        Guard.ThrowIf.Argument.IsNull(dbFiler);
        _dbFiler = dbFiler;
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.SerializeBool"/>
    public void SerializeBool(bool value)
    {
        _dbFiler.WriteBool(value);
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.DeserializeBool"/>
    public bool DeserializeBool()
    {
        _dbFiler.TryReadBool(out var value);
        return value;
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.SerializeByte"/>
    public void SerializeByte(byte value)
    {
        // A byte is stored as a 32-bit integer, so DeserializeByte must read an Int32 back.
        _dbFiler.WriteInt32(value);
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.DeserializeByte"/>
    public byte DeserializeByte()
    {
        // The cast keeps only the low 8 bits, so a stored 300 would come back as 44; a failed read
        // gives 0.
        return _dbFiler.TryReadInt32(out var value) ? (byte)value : (byte)0;
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.SerializeInt"/>
    public void SerializeInt(int value)
    {
        _dbFiler.WriteInt32(value);
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.DeserializeInt"/>
    public int DeserializeInt()
    {
        if (_dbFiler.TryReadInt32(out var value))
        {
            return value;
        }

        return 0;
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.SerializeUInt"/>
    public void SerializeUInt(uint value)
    {
        // A uint is stored as Int64 because values above int.MaxValue, up to 4294967295, do not
        // fit in Int32.
        _dbFiler.WriteInt64(value);
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.DeserializeUInt"/>
    public uint DeserializeUInt()
    {
        if (_dbFiler.TryReadInt64(out var value))
        {
            // The cast reverses the widening done in SerializeUInt.
            return (uint)value;
        }

        return 0;
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.SerializeLong"/>
    public void SerializeLong(long value)
    {
        _dbFiler.WriteInt64(value);
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.DeserializeLong"/>
    public long DeserializeLong()
    {
        if (_dbFiler.TryReadInt64(out var value))
        {
            return value;
        }

        return 0;
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.SerializeString"/>
    public void SerializeString(string value)
    {
        // Null is rejected on write; reading never yields null, since a failed read becomes an
        // empty string.
        Guard.ThrowIf.Argument.IsNull(value);
        _dbFiler.WriteString(value);
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.DeserializeString"/>
    public string DeserializeString()
    {
        if (_dbFiler.TryReadString(out var value))
        {
            return value;
        }

        // A failed read cannot be told apart from a stored empty string.
        return string.Empty;
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.SerializeGuid"/>
    public void SerializeGuid(Guid value)
    {
        // The Guid is written as its default 36-character hyphenated text and is parsed back by
        // DeserializeGuid.
        _dbFiler.WriteString(value.ToString());
    }

    /// <inheritdoc cref="Eldeza.DataStream.IPrimitiveSerializer.DeserializeGuid"/>
    public Guid DeserializeGuid()
    {
        if (_dbFiler.TryReadString(out var valueString))
        {
            // The Guid string constructor throws FormatException if the stored text is not a valid
            // Guid.
            return new Guid(valueString);
        }

        return Guid.Empty;
    }
}
