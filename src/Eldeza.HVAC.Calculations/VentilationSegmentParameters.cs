using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.HVAC.Calculations;

/// <summary>
/// Параметры воздуха на участке вентиляционной системы.
/// </summary>
/// <param name="AirSpeed">Скорость воздуха на участке.</param>
/// <param name="AirTemperature">Температура воздуха.</param>
/// <param name="AirConsumption">Расход воздуха на участке.</param>
/// <param name="SystemType">Тип вентиляционной системы.</param>
public sealed record VentilationSegmentParameters(
    Speed AirSpeed,
    Temperature AirTemperature,
    VolumetricFlow AirConsumption,
    VentilationSystemType SystemType);
