using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Счётчики групп и общий счётчик строк табличного вида.
/// </summary>
internal interface ICounterValueProvider
{
    void IncrementCounter(InstanceId counterId);

    void IncrementGlobalCounter();

    void Reset(InstanceId counterId);

    /// <summary>
    /// Текущее значение счётчика группы или, для идентификатора профиля, общего счётчика.
    /// </summary>
    int GetValue(InstanceId counterId);
}
