using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache;

public interface IConcurrentDataCacheBase
{
    /// <summary>
    /// The type of each data owned by the cache. E.g. IProductData.
    /// </summary>
    Type DataId { get; }

    /// <summary>
    /// Tells whether an entry exists for the identifier.
    /// </summary>
    bool ContainsDataEntry(InstanceId instanceId);
}
