/*
 * Mask reference for a counter slot: it ignores the value provider and yields the formatted index
 * for its position as a string value with no range.
 */
#nullable enable
using Eldeza.CommonValueObjects;
using Eldeza.Functional;

namespace Eldeza.TableView.DataProvider.References;

internal sealed class CounterMaskReference : IMaskReference
{
    private readonly int _counterPosition;

    public CounterMaskReference(int counterPosition)
    {
        _counterPosition = counterPosition;
    }

    public MaskReferenceValue GetValue(TableViewMaskReferenceValueProvider valueProvider)
    {
        return new MaskReferenceValue(TableViewConstants.GetCounterFormattedIndex(_counterPosition), typeof(string), Optional<RangeValues>.None);
    }
}
