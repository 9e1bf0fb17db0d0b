using Eldeza.Bim.Descriptions;
using Eldeza.Functional;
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
    /// Идентификатор изделия любого типа.
    /// </summary>
    public static readonly Func<IAnyProductDescription, RepositoryObjectId> SelectAnyProductId = product => product.Id;

    /// <summary>
    /// Собранные по репозиторию дополнительные данные без данных маршрутизатора.
    /// </summary>
    public static IReadOnlyCollection<T> SelectAdditionalData<T>((IReadOnlyCollection<T> additionalData, None data) data) =>
        data.additionalData;

    /// <summary>
    /// Объект репозитория, которым является экземпляр изделия.
    /// </summary>
    public static readonly Func<ProductInstanceId, RepositoryObjectId> ProductInstanceIdToRepositoryObjectId = id => id.DataObjectId;
}
