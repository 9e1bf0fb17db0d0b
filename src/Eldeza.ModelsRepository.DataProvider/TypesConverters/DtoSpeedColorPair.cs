using System;
using Eldeza.CommonValueObjects;
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Представляет дто-тип для объектов типа <see cref="SpeedColorPair"/>.
/// </summary>
[Serializable]
public sealed class DtoSpeedColorPair
{
    /// <summary>
    /// Создает новый экземпляр, инициализируя его значением по умолчанию.
    /// </summary>
    public DtoSpeedColorPair()
    {
        // Serializers use this constructor. Color is initialised with new(), so a payload that
        // omits it still yields a constructed Color.
        Color = new();
    }

    /// <summary>
    /// Создает новый экземпляр, задавая свойства по объекту <see cref="SpeedColorPair"/>.
    /// </summary>
    /// <param name="pair">Пара "скорость, цвет" по которой будет задаваться свойства.</param>
    public DtoSpeedColorPair(SpeedColorPair pair)
    {
        Guard.ThrowIf.Argument.IsNull(pair, nameof(pair));

        // Speed is stored in metres per second. ToSpeedPressurePair reads it back with
        // FromMeterPerSecond.
        SpeedInMeterPerSecond = pair.Speed.MeterPerSecond.ValueInMeterPerSecond();
        // Color is stored as the domain value itself, with no DTO conversion.
        Color = pair.Color;
    }

    /// <summary>
    /// Метод конвертирует дто-объект в пару "скорость, цвет".
    /// </summary>
    /// <returns>Созданная из дто-объекта пара "скорость, цвет".</returns>
    public SpeedColorPair ToSpeedPressurePair()
    {
        return new(Speed.CreateOrThrow(SpeedInMeterPerSecond.FromMeterPerSecond()), Color);
    }

    /// <summary>
    /// Получает скорость в м/с.
    /// </summary>
    public double SpeedInMeterPerSecond
    {
        get;
        init;
    }

    /// <summary>
    /// Получает или задает цвет.
    /// </summary>
    public Color Color
    {
        get;
        init;
    }
}
