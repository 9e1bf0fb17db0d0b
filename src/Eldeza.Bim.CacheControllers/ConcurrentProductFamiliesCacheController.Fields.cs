using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers;

internal sealed partial class ConcurrentProductFamiliesCacheController
{
    /// <summary>
    /// Создаёт данные изделия со всеми его семействами.
    /// </summary>
    private readonly IConcurrentObjectsWithEveryFamilyCreator _creator;
}
