/*
 * Reads data out of a cache entry, treating null data as absent, and pulls a string from it
 * without ever returning null.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.DataCache
{
    public static class DataCacheEntryExtensions
    {
        public static bool TryGetData<TData>(this IDataCacheEntry<TData> entry, [MaybeNullWhen(false)]out TData data)
                where TData : class
        {
            Guard.ThrowIf.Argument.IsNull(entry);

            data = entry.GetData();
            // A null result from GetData is the only case reported as having no data.
            return data is not null;
        }

        public static string GetStringOrEmpty<TData>(
            this IDataCacheEntry<TData> entry,
            Func<TData, string> stringExtractor)
                where TData : class
        {
            Guard.ThrowIf.Argument.IsNull(entry);
            Guard.ThrowIf.Argument.IsNull(stringExtractor);

            if (!entry.TryGetData(out TData? data))
            {
                return string.Empty;
            }

            // The extractor's null is also turned into an empty string, so callers get empty text
            // whether the data or the extracted value is missing.
            return stringExtractor(data) ?? string.Empty;
        }
    }
}
