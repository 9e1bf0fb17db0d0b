/*
 * Converts a read-only dictionary to a DtoDictionary and back by passing each key through one
 * element converter and each value through another. ToDto maps every pair into the DTO's list.
 * FromDto rejects a DTO whose list has been set to null, then builds a new Dictionary from the
 * converted pairs.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

public sealed class DtoDictionaryConverter<TKey, TDtoKey, TValue, TDtoValue>
    : DtoConverter<IReadOnlyDictionary<TKey, TValue>, DtoDictionary<TDtoKey, TDtoValue>>
{
    /// <summary>
    /// Used for keys in both directions, so it must map equal keys to equal DTO keys and back.
    /// </summary>
    private readonly IDtoConverter<TKey, TDtoKey>   _keyDtoConverter;
    private readonly IDtoConverter<TValue, TDtoValue> _valueDtoConverter;

    public DtoDictionaryConverter(IDtoConverter<TKey, TDtoKey>     keyDtoConverter,
                                  IDtoConverter<TValue, TDtoValue> valueDtoConverter)
    {
        ThrowIf.Argument.IsNull(keyDtoConverter, nameof(keyDtoConverter));
        ThrowIf.Argument.IsNull(valueDtoConverter, nameof(valueDtoConverter));

        _keyDtoConverter   = keyDtoConverter;
        _valueDtoConverter = valueDtoConverter;
    }

    public override DtoDictionary<TDtoKey, TDtoValue> ToDto(IReadOnlyDictionary<TKey, TValue> sourceDictionary)
    {
        ThrowIf.Argument.IsNull(sourceDictionary, nameof(sourceDictionary));

        // Select binds to the private pair overload below; the DTO list follows the source
        // dictionary's enumeration order.
        return new (sourceDictionary.Select(ToDto));
    }

    public override IReadOnlyDictionary<TKey, TValue> FromDto(DtoDictionary<TDtoKey, TDtoValue> dtoDictionary)
    {
        ThrowIf.Argument.IsNull(dtoDictionary);

        // DtoElements is a settable property, so a deserializer or caller can null it even though
        // it starts as an empty list.
        if (dtoDictionary.DtoElements == null)
        {
            throw new DtoWasNotInitException(dtoDictionary.ToString() ?? string.Empty);
        }

        // ToDictionary throws if two stored keys convert to equal keys, so a list with duplicate
        // keys fails rather than keeping one entry.
        return dtoDictionary.DtoElements.Select(FromDto).ToDictionary(p => p.Key, p => p.Value);
    }

    private KeyValuePair<TDtoKey, TDtoValue> ToDto(KeyValuePair<TKey, TValue> element)
        => new (_keyDtoConverter.ToDto(element.Key), _valueDtoConverter.ToDto(element.Value));

    private KeyValuePair<TKey, TValue> FromDto(KeyValuePair<TDtoKey, TDtoValue> dto)
        => new (_keyDtoConverter.FromDto(dto.Key), _valueDtoConverter.FromDto(dto.Value));
}
