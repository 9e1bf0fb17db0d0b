using System;
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Представляет дто-тип для объектов типа <see cref="SpeedPressurePair"/>.
/// </summary>
[Serializable]
public sealed class DtoSpeedPressurePair
{
    /// <summary>
    /// Создает новый экземпляр, не задавая свойства.
    /// </summary>
    public DtoSpeedPressurePair() { }

    /// <summary>
    /// Создает новый экземпляр, задавая свойства по объекту <see cref="SpeedPressurePair"/>.
    /// </summary>
    /// <param name="pair">Пара "скорость-давление" по которой будет задаваться свойства.</param>
    public DtoSpeedPressurePair(SpeedPressurePair pair)
    {
        Guard.ThrowIf.Argument.IsNull(pair, nameof(pair));

        // Speed and pressure are stored as plain doubles in m/s and Pa. ToSpeedPressurePair reads
        // them back in the same units.
        SpeedInMeterPerSecond = pair.Speed.MeterPerSecond.ValueInMeterPerSecond();
        PressureInPascal = pair.Pressure.Pascal.ValueInPascal();
    }

    /// <summary>
    /// Метод конвертирует дто-объект в пары "скорость-давление".
    /// </summary>
    /// <returns>Созданная из дто-объекта пара "скорость-давление".</returns>
    public SpeedPressurePair ToSpeedPressurePair()
    {
        // Both values are validated by CreateOrThrow. Arguments are evaluated left to right, so
        // when both are invalid, the speed error is the one raised.
        return new(Speed.CreateOrThrow(SpeedInMeterPerSecond.FromMeterPerSecond()),
            Pressure.CreateOrThrow(PressureInPascal.FromPascal()));
    }

    /// <summary>
    /// Получает или задает скорость в м/с.
    /// </summary>
    public double SpeedInMeterPerSecond
    {
        get;
        set;
    }

    /// <summary>
    /// Получает или задает давление в Па.
    /// </summary>
    public double PressureInPascal
    {
        get;
        set;
    }
}
