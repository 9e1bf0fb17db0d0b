/*
 * Holds a counter value for each group. Start must run for a counter before GetValue reads it. A
 * counter set to continue reads the previous group's stored value, so that group must be started
 * first.
 */
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.DataProvider;

internal sealed partial class CounterValueProvider
{
    /// <summary>
    /// Начинает счёт группы: с начального значения, или, при продолжении, со значения предыдущей группы
    /// того же уровня, увеличенного на начальное.
    /// </summary>
    public void Start(InstanceId counterId)
    {
        if (!_countersProperties.TryGetValue(counterId, out var properties))
        {
            throw new ArgumentException($"Unknown counter id {counterId}");
        }

        // Example: the previous group of the same level stands at 5 and the initial value is 1, so
        // this group starts at 6.
        var previousValue = properties.IncrementingPolicy == InitialValueSettingMethod.ContinuePrevious
                            && properties.PreviousGroupOfSameNestingLevel.HasValue
            ? _counterValues[properties.PreviousGroupOfSameNestingLevel.Value]
            : null;

        // When previousValue is null (not continuing, or no previous group), null + InitialValue
        // is null, and the ?? falls back to InitialValue alone.
        _counterValues[counterId] = previousValue + properties.InitialValue ?? properties.InitialValue;
    }

    /// <inheritdoc />
    public int GetValue(InstanceId counterId)
    {
        // The global counter is answered from its own field and needs no Start.
        if (counterId == _globalCounterId)
        {
            return _globalCounter;
        }

        if (!_counterValues.TryGetValue(counterId, out var value) || value is null)
        {
            throw new ArgumentException($"Uninitialized counter {counterId}");
        }

        return value.Value;
    }
}
