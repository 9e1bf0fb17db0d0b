using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Clipboard.Dto;

/// <summary>
/// Converts values of <see cref="ValueType"/> to their clipboard form of <see cref="DtoType"/> and back.
/// </summary>
public interface IClipboardDtoConverter
{
    Type ValueType { get; }

    Type DtoType { get; }

    CustomClipboardDto ToDto(object value, ISerializationContext context);

    bool TryFromDto(CustomClipboardDto dto, ISerializationContext context, [MaybeNullWhen(false)] out object value);
}
