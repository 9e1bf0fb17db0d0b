/*
 * Contract for computing a value at a key from two neighbouring key/value points, with the bool
 * result saying whether it could.
 */
using System.Collections.Generic;

namespace Eldeza.Utils.RangeTable
{
    public interface IInterpolator<TKey, TValue> where TKey : notnull
    {
        bool TryInterpolate(
            KeyValuePair<TKey, TValue> firstPoints,
            KeyValuePair<TKey, TValue> secondPoints,
            TKey key,
            out TValue value);
    }
}
