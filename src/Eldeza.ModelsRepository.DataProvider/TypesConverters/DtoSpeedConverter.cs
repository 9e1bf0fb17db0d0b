using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Представляет конвертер для скорости.
/// </summary>
internal sealed class DtoSpeedConverter : DtoConverter<Speed, double>
{
    /// <summary>
    /// Преобразует объект в его дто-представление.
    /// </summary>
    /// <param name="objInstance">Конвертируемый объект.</param>
    /// <returns>Дто-представление конвертируемого объекта.</returns>
    public override double ToDto(Speed objInstance)
    {
        // Stored as a bare double in metres per second. FromDto must assume the same unit.
        return objInstance.MeterPerSecond.ValueInMeterPerSecond();
    }

    /// <summary>
    /// Создает объект по его дто-представлению.
    /// </summary>
    /// <param name="dtoObject">Дто-представление объекта.</param>
    /// <returns>Доменный-объект.</returns>
    public override Speed FromDto(double dtoObject)
    {
        // CreateOrThrow throws for values Speed does not accept instead of returning an invalid
        // speed.
        return Speed.CreateOrThrow(dtoObject.FromMeterPerSecond());
    }
}
