using Eldeza.ServerUtils.Trace;

namespace Eldeza.Bim.CacheControllers;

internal sealed partial class ConcurrentOutdatedLinearVolumeCacheController
{
    /// <summary>
    /// Допуск сравнения осей и переноса преобразования объёма, в метрах.
    /// </summary>
    private static readonly double EpsilonForVector3;

    /// <summary>
    /// Расчёт параметров сегмента линейного объёма между двумя точками подключения.
    /// </summary>
    private readonly IConcurrentLinearVolumeParametersCalculator _parametersCalculator;
}
