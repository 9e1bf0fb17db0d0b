using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Clipboard.Dto;

/// <summary>
/// Converts values of <typeparamref name="TValue"/> to their clipboard form and back.
/// </summary>
public interface IClipboardDtoConverter<TValue, TDto>
    where TDto : CustomClipboardDto
{
    TDto ToDto(TValue value, ISerializationContext context);

    bool TryFromDto(TDto dto, ISerializationContext context, [MaybeNullWhen(false)] out TValue value);
}
