namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
/// A cache that stores its own entries (not a composite view over other caches); composite caches
/// look entries up in these.
/// </summary>
public interface IConcurrentSimpleDataCache : IConcurrentDataCache;
