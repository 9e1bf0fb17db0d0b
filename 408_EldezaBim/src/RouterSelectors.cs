using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim;

/// <summary>
/// Общие селекторы идентификаторов для маршрутизаторов описаний.
/// </summary>
public static class RouterSelectors
{
    /// <summary>
    /// Модель, в которой лежит объект репозитория.
    /// </summary>
    public static readonly Func<RepositoryObjectId, ModelId> RepositoryObjectIdToModelId = id => id.ModelId;

    /// <summary>
    /// Объект репозитория, которым является экземпляр изделия.
    /// </summary>
    public static readonly Func<ProductInstanceId, RepositoryObjectId> ProductInstanceIdToRepositoryObjectId = id => id.DataObjectId;
}
