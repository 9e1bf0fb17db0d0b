/*
 * Extension methods that wrap a Dictionary or an ImmutableDictionary in ReadOnlyDictionary after a
 * null check, the same way the constructors and implicit conversions do.
 */
using System.Collections.Immutable;

namespace Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

public static class ReadOnlyDictionaryStatic
{
    public static ReadOnlyDictionary<TKey, TValue> ToReadOnly<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> dict)
    {
        Guard.ThrowIf.Argument.IsNull(dict);
        return new ReadOnlyDictionary<TKey, TValue>(dict);
    }

    public static ReadOnlyDictionary<TKey, TValue> ToReadOnly<TKey, TValue>(
        this
            ImmutableDictionary<TKey, TValue> dict)
    {
        Guard.ThrowIf.Argument.IsNull(dict);
        return new ReadOnlyDictionary<TKey, TValue>(dict);
    }
}
