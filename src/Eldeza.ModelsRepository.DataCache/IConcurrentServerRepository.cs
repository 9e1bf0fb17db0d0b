using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary> Управляет конкурентным доступом к данным </summary>
/// <remarks>
///     Thread Safe Interface
/// </remarks>
public interface IConcurrentServerRepository
{
    /// <summary> Идентификатор активного основного репозитория </summary>
    InstanceId RepositoryId { get; }
}
