namespace Eldeza.Api.Model.Serialization.Interfaces;

/// <summary>
/// Converts an exchange model to the DTO that is written.
/// </summary>
public interface IExchangeModelToDtoConverter<out TDto>
{
    /// <summary>
    /// The DTO of the model.
    /// </summary>
    TDto Convert(IReadOnlyExchangeModel model);
}
