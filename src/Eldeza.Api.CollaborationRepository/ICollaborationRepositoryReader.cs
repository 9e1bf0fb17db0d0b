using Eldeza.Api.CollaborationRepository.Reading;
using Eldeza.Api.Model.Read;
using Eldeza.Api.Model.Output;

namespace Eldeza.Api.CollaborationRepository;

/// <summary>
/// Представляет доступ на чтение к репозиторию коллаборации.
/// </summary>
public interface ICollaborationRepositoryReader
{
    /// <summary>
    /// Открывает read-сессию. Внутри сессии миграция и проверки выполняются один раз.
    /// </summary>
    OperationResult<IEldezaReadSession> OpenReadSession(RepositoryLocation location);

    /// <summary>
    /// Получает локации уровней в указанном репозитории.
    /// </summary>
    OperationResult<List<EldezaLevelLocation>> GetLevels(RepositoryLocation location);

    /// <summary>
    /// Возвращает логическую структуру изделия по локации из коллаборации.
    /// </summary>
    OperationResult<EldezaProductStructure> GetProductStructure(RepositoryLocation location, string productName);
}
