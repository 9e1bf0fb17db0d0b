using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.Clipboard.Dto;

/// <summary>
/// Puts a typed value on the clipboard through the schema's typed value converter and back.
/// </summary>
public static class ClipboardTypedObjectDtoExtensions
{
    /// <summary>
    /// The clipboard form of <paramref name="value"/>.
    /// </summary>
    public static ClipboardTypedObjectDto ToClipboardDto(this IDtoConverter<TypedObject, DtoTypedObject> converter, TypedObject value)
    {
        Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        var dto = converter.ToDto(value);
        return new ClipboardTypedObjectDto
        {
            DtoValue = dto.DtoValue,
            ValueTypeName = dto.ValueType.AssemblyQualifiedName,
        };
    }

    /// <summary>
    /// The typed value of the clipboard form <paramref name="dto"/>.
    /// </summary>
    public static TypedObject FromClipboardDto(this IDtoConverter<TypedObject, DtoTypedObject> converter, ClipboardTypedObjectDto dto)
    {
        Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));
        Guard.ThrowIf.Argument.IsNull(dto, nameof(dto));
        if (dto.DtoValue == null)
        {
            throw new DtoWasNotInitException($"{nameof(ClipboardTypedObjectDto)}.{nameof(dto.DtoValue)}");
        }

        var valueType = dto.ValueTypeName == null ? null : Type.GetType(dto.ValueTypeName);
        if (valueType == null)
        {
            throw new DtoWasNotInitException($"{nameof(ClipboardTypedObjectDto)}.{nameof(dto.ValueTypeName)}");
        }

        return converter.FromDto(new DtoTypedObject(dto.DtoValue, valueType));
    }
}
