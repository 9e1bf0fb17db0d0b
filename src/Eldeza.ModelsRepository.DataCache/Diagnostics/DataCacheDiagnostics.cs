/*
 * Holds one static, settable listener for cache writes, which may be null.
 */
namespace Eldeza.ModelsRepository.DataCache.Diagnostics;

public static class DataCacheDiagnostics
{
    public static IDataCacheWriteListener? WriteListener { get; set; }
}
