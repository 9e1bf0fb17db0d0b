/*
 * Gathers one property's values across a component's instances so that a single component-level
 * value can be chosen. Each Add call counts an instance, but only the first non-null value is
 * kept, together with whether any later non-null value differs from it. As a mutable struct, it
 * must be updated in place, because a copy does not see later Add calls.
 */
namespace Eldeza.IfcStructureBuilding;

internal struct MultipleInstancePropertyValue<TValue> where TValue : class
{
    private readonly IEqualityComparer<TValue> _comparer;
    private TValue _firstValue;
    private int _instanceCount;
    private int _valueCount;
    private bool _hasDifferentValues;

    public MultipleInstancePropertyValue(IEqualityComparer<TValue> comparer)
    {
        this = default;
        Guard.ThrowIf.Argument.IsNull(comparer);

        _comparer = comparer;
    }

    public void Add(TValue instanceValue)
    {
        _instanceCount++;

        if (instanceValue is null)
        {
            return;
        }

        if (_valueCount == 0)
        {
            _firstValue = instanceValue;
        }
        else if (!_hasDifferentValues && !AreEqual(instanceValue, _firstValue))
        {
            _hasDifferentValues = true;
        }

        _valueCount++;
    }

    public readonly ComponentPropertyValue<TValue> ResolveComponentValue(TValue componentOwnValue, bool canUnlock)
    {
        if (componentOwnValue is not null)
        {
            return new ComponentPropertyValue<TValue>(componentOwnValue,
                canUnlock && HasValueOtherThan(componentOwnValue));
        }

        if (_valueCount == 0)
        {
            return new ComponentPropertyValue<TValue>(null!, false);
        }

        // Values "A","A","A" give A, locked. Values "A",null,"A" give a value count of 2 against
        // an instance count of 3 and fall through to null.
        if (_valueCount == _instanceCount && !_hasDifferentValues)
        {
            return new ComponentPropertyValue<TValue>(_firstValue, false);
        }

        return new ComponentPropertyValue<TValue>(null!, canUnlock);
    }

    private readonly bool HasValueOtherThan(TValue value)
    {
        return _hasDifferentValues || (_firstValue is not null && !AreEqual(_firstValue, value));
    }

    private readonly bool AreEqual(TValue first, TValue second)
    {
        // The fallback covers a default struct whose constructor never ran.
        return (_comparer ?? EqualityComparer<TValue>.Default).Equals(first, second);
    }
}
