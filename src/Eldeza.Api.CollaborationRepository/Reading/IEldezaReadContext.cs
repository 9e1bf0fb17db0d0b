using Eldeza.Api.Model.Serialization;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Api.CollaborationRepository.Reading;

/// <summary>
/// Что получает читатель <see cref="IEldezaReader{T}"/>: открытое соединение чтения и конвертеры DTO.
/// </summary>
public interface IEldezaReadContext
{
    /// <summary>
    /// Открытое соединение чтения репозитория.
    /// </summary>
    IRepositoryReadAccess ReadAccess { get; }

    /// <summary>
    /// Конвертеры значений в DTO.
    /// </summary>
    IDtoConvertersProvider DtoConvertersProvider { get; }
}
