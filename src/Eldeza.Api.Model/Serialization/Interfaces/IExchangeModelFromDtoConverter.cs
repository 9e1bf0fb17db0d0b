namespace Eldeza.Api.Model.Serialization.Interfaces;

/// <summary>
/// Converts a DTO that was read back to an exchange model.
/// </summary>
public interface IExchangeModelFromDtoConverter<in TDto>
{
    /// <summary>
    /// The model of the DTO.
    /// </summary>
    IReadOnlyExchangeModel Convert(TDto dto);
}
