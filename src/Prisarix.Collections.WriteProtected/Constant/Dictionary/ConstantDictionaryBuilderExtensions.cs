using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using static Prisarix.Guard.ThrowIf.Argument;

namespace Prisarix.Collections.WriteProtected.Constant.Dictionary;

/// <summary>
/// Helper class for the convert of <see cref="ConstantDictionary{TKey,TValue}.Builder"/> to  
/// another write protected dictionary types. 
/// </summary>
public static class ConstantDictionaryBuilderExtensions
{
    /// <summary>
    /// Adds a collection of items to the end of the dictionary builder.
    /// </summary>
    /// <param name="dictionaryBuilder">The dictionary builder to add the items to.</param>
    /// <param name="items">Collection of the items to add.</param>
    public static void AddRangeReadOnly<TKey, TValue>(this ConstantDictionary<TKey, TValue>.Builder dictionaryBuilder, ReadOnlyDictionary<TKey, TValue> items) where TKey : notnull
    {
        // The items map must be initialized. A default ReadOnlyDictionary is rejected before
        // anything is added.
        IsStructNotInitialized(items.IsValid);
        // The builder arrives as a copy of the struct, but it shares the Dictionary reference, so
        // the adds below reach the caller's map.
        dictionaryBuilder.ThrowIfAlreadyMoved();
        foreach (var item in items)
        {
            // Add throws on a duplicate key. Pairs added before that stay in the builder.
            dictionaryBuilder.Add(item.Key, item.Value);
        }
    }
}
