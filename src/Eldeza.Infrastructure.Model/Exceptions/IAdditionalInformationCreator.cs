namespace Eldeza.Infrastructure.Model.Exceptions;

/// <summary>
/// Gathers one kind of additional information about an error for technical support.
/// Implementations are found by reflection and need a public parameterless constructor.
/// </summary>
public interface IAdditionalInformationCreator
{
    Task<AdditionalInformation> CreateAdditionalInformationAsync(Exception exception);
}
