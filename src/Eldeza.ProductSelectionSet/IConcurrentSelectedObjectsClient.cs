using Eldeza.AsyncEx;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ProductSelectionSet;

/// <summary>
/// Доступ к кэшируемым данным наборов выбранных объектов, за которыми следит клиент.
/// </summary>
public interface IConcurrentSelectedObjectsClient
{
    /// <summary>
    /// Событие об изменении данных соответствующих выбранным объектам.
    /// </summary>
    AsyncEvent<SelectedObjectsDescriptionData?> SelectedObjectsDataChanged { get; }

    /// <summary>
    /// Наборы выбираемых объектов, за которыми следит клиент.
    /// </summary>
    IReadOnlySet<SelectionSetTuple> CurrentSelectionSetTuples { get; }

    /// <summary>
    /// Текущие данные об выбранных объектах; null, пока кэш их не дал.
    /// </summary>
    SelectedObjectsDescriptionData? CurrentData { get; }

    /// <summary>
    /// Устанавливает наборы объектов, за изменениями которых необходимо следить; прежние сбрасываются.
    /// </summary>
    Task SetObjectsToMonitorAsync(IReadOnlyCollection<SelectionSetTuple> selectionSetTuples);

    /// <summary>
    /// Устанавливает один объект, за изменениями которого необходимо следить; прежние сбрасываются.
    /// </summary>
    Task SetObjectToMonitorAsync(InstanceId id);
}
