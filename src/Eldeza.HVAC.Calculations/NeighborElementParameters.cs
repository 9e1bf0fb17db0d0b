using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.HVAC.Calculations;

/// <summary>
/// Параметры воздуха соседнего элемента у точки подключения.
/// </summary>
/// <param name="Speed">Скорость воздуха соседа в сечении точки подключения.</param>
/// <param name="AirConsumption">Расход воздуха соседа.</param>
public sealed record NeighborElementParameters(Speed Speed, VolumetricFlow AirConsumption);
