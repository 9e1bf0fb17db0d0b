/*
 * Creates data cache entries that hold their data directly instead of going through a cache: each
 * entry returns the data it was built with and carries an optional instance id.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.CachelessDataCacheEntryBuilding
{
    public static class CachelessDataCacheEntry
    {
        public static IDataCacheEntry<TData> Empty<TData>()
            where TData : class
        {
            // Empty entries store null behind a suppressed nullable warning, so their GetData
            // returns null.
            return new DataCacheEntry<TData>(null, null!);
        }

        public static IDataCacheEntry<TData> Empty<TData>(InstanceId id)
            where TData : class
        {
            return new DataCacheEntry<TData>(id, null!);
        }

        public static IDataCacheEntry<TData> FromData<TData>(TData data)
            where TData : class
        {
            // Only the Empty variants hold null data; FromData and FromFamily reject a null
            // argument.
            Guard.ThrowIf.Argument.IsNull(data);
            return new DataCacheEntry<TData>(null, data);
        }

        public static IDataCacheEntry<TData> FromData<TData>(InstanceId id, TData data)
            where TData : class
        {
            Guard.ThrowIf.Argument.IsNull(data);
            return new DataCacheEntry<TData>(id, data);
        }

        public static IDataCacheEntry<TData> FromFamily<TData>(TData data)
            where TData : class, IFamilyFacadeBase
        {
            Guard.ThrowIf.Argument.IsNull(data);

            // The id is taken from the facade's own family id.
            return new DataCacheEntry<TData>(data.FamilyId.AsUntyped(), data);
        }

        private sealed class DataCacheEntry<TData>(InstanceId? id, TData data) : IDataCacheEntry<TData> where TData : class
        {
            private readonly TData _data = data;
            private readonly InstanceId? _id = id;

            public TData GetData()
            {
                return _data;
            }

            /// <summary>
            /// Entries created without an id, such as by Empty&lt;TData&gt;() or FromData(data),
            /// throw NotSupportedException naming the data type when Id is read.
            /// </summary>
            public InstanceId Id => _id ?? throw new NotSupportedException($"Id not set for data of type {DataIfaceId}");

            public Type DataIfaceId => typeof(TData);
        }
    }
}
