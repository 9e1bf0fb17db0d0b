/*
 * Lets a converter between two value types also handle their nullable forms: null maps to null,
 * and any present value goes through the underlying converter.
 */
namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal static class DtoConverterExtensions
{
    public static TDtoValue? ToNullableDto<TValue, TDtoValue>(this IDtoConverter<TValue, TDtoValue> converter, TValue? value)
        where TValue : struct
        where TDtoValue : struct
    {
        Guard.ThrowIf.Argument.IsNull(converter);

        // A missing value returns early, so the converter is never called for it.
        if (value is null)
        {
            return null;
        }

        return converter.ToDto(value.Value);
    }

    public static TValue? FromNullableDto<TValue, TDtoValue>(this IDtoConverter<TValue, TDtoValue> converter, TDtoValue? dtoValue)
        where TValue : struct
        where TDtoValue : struct
    {
        Guard.ThrowIf.Argument.IsNull(converter);

        if (dtoValue is null)
        {
            return null;
        }

        return converter.FromDto(dtoValue.Value);
    }
}
