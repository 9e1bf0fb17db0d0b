using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.Guard;

namespace Eldeza.Clipboard.Dto;

/// <summary>
/// A clipboard converter of one value type: the untyped members check the types and hand on to
/// the typed ones.
/// </summary>
public abstract class ClipboardDtoConverterBase<TValue, TDto> : IClipboardDtoConverter<TValue, TDto>, IClipboardDtoConverter
    where TDto : CustomClipboardDto
{
    public Type ValueType => typeof(TValue);

    public Type DtoType => typeof(TDto);

    public abstract TDto ToDto(TValue value, ISerializationContext context);

    public abstract bool TryFromDto(TDto dto, ISerializationContext context, [MaybeNullWhen(false)] out TValue value);

    public CustomClipboardDto ToDto(object value, ISerializationContext context)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        if (value is not TValue typedValue)
        {
            throw new ArgumentException($"Type of input value has to be {typeof(TValue)}, but was {value.GetType()}");
        }

        return ToDto(typedValue, context);
    }

    public bool TryFromDto(CustomClipboardDto dto, ISerializationContext context, [MaybeNullWhen(false)] out object value)
    {
        Guard.ThrowIf.Argument.IsNull(dto);
        if (dto is not TDto typedDto)
        {
            throw new ArgumentException($"Type of input dto has to be {typeof(TDto)}, but was {dto.GetType()}");
        }

        var success = TryFromDto(typedDto, context, out var typedValue);
        value = typedValue;
        return success;
    }

    /// <summary>
    /// A field the dto must hold and does not: the dto was not filled in.
    /// </summary>
    protected static void ThrowIfNotInitialized(object? field, TDto dto, string fieldName)
    {
        if (field is null)
        {
            throw new DtoWasNotInitException($"{dto.GetType().Name}.{fieldName}");
        }
    }
}
