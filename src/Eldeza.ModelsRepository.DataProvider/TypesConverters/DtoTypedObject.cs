/*
 * Pairs a serialized byte payload with the Type it should be read back as.
 */
using System;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoTypedObject
{
    public DtoTypedObject()
    {
        // Defaults keep both properties non-null even before they are set. The setters and the
        // other constructor enforce the same rule by rejecting null.
        _dtoValue = Array.Empty<byte>();
        _valueType = typeof(int);
    }

    public DtoTypedObject(byte[] dtoValue, Type valueType)
    {
        Guard.ThrowIf.Argument.IsNull(valueType);
        Guard.ThrowIf.Argument.IsNull(dtoValue);
        _dtoValue = dtoValue;
        _valueType = valueType;
    }

    public byte[] DtoValue
    {
        get => _dtoValue; 
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _dtoValue = value;
        }
    }

    public Type ValueType
    {
        get => _valueType; 
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _valueType = value;
        }
    }

    private byte[] _dtoValue;
    private Type _valueType;
}
