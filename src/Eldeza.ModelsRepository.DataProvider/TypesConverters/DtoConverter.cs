using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Provides base functionality for converting between domain values and DTO (data transfer object) representations.
/// </summary>
/// <typeparam name="TValue">The domain value type to convert.</typeparam>
/// <typeparam name="TDtoValue">The DTO type used for serialization.</typeparam>
public abstract class DtoConverter<TValue, TDtoValue> : IDtoConverter<TValue, TDtoValue>, IDtoConverter
{
    /// <summary>
    /// Converts a domain value to its DTO representation.
    /// </summary>
    public abstract TDtoValue ToDto(TValue objInstance);

    /// <summary>
    /// Converts a DTO object back to its domain value.
    /// </summary>
    public abstract TValue FromDto(TDtoValue dtoObject);

    /// <summary>
    /// Converts a domain value to its DTO representation without generic type constraints.
    /// </summary>
    /// <param name="value">The domain value to convert. Must not be null.</param>
    /// <returns>The DTO representation of the value.</returns>
    public object ToDtoDirect(object value)
    {
        // The cast throws InvalidCastException when value is not a TValue.
        Guard.ThrowIf.Argument.IsNull(value);
        return ToDto((TValue)value);
    }

    /// <summary>
    /// Converts a DTO object back to its domain value without generic type constraints.
    /// </summary>
    /// <param name="value">The DTO value to convert. Must not be null.</param>
    /// <returns>The domain value represented by the DTO.</returns>
    public object FromDtoDirect(object value)
    {
        // The cast throws InvalidCastException when value is not a TDtoValue.
        Guard.ThrowIf.Argument.IsNull(value);
        return FromDto((TDtoValue)value);
    }

    /// <summary>
    /// Gets the runtime type of the DTO used by this converter.
    /// </summary>
    public Type DtoType => typeof(TDtoValue);
}
