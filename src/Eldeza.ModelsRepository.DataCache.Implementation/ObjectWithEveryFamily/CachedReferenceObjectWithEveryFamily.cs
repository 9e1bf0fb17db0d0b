/*
 * Wraps one data cache entry as a reference to an IObjectWithEveryFamily: TryGet reads the entry's
 * current data on each call, so its result follows the entry as it is filled or cleared.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ObjectWithEveryFamily;

internal sealed class CachedReferenceObjectWithEveryFamily : IReferenceObjectWithEveryFamily, IDataWithInnerEntries
{
    private readonly IDataCacheEntry<IObjectWithEveryFamily> _cacheEntry;

    public CachedReferenceObjectWithEveryFamily(IDataCacheEntry<IObjectWithEveryFamily> cacheEntry)
    {
        ThrowIf.Argument.IsNull(cacheEntry, nameof(cacheEntry));
        _cacheEntry = cacheEntry;
    }

    /// <inheritdoc />
    public bool TryGet([MaybeNullWhen(false)] out IObjectWithEveryFamily referencedObject)
    {
        return _cacheEntry.TryGetData(out referencedObject);
    }

    /// <inheritdoc />
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
    {
        // Yields the single wrapped entry; treating it as IDataCacheEntry<object> needs the entry
        // interface to be covariant in its type parameter.
        get { yield return _cacheEntry; }
    }
}
