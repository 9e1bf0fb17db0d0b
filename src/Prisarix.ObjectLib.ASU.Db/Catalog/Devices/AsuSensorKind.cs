/*
 * Lists the measured quantities a sensor can have, each paired through the Enum attribute with its
 * localized display text.
 */
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

[Enum(AsuSensorKind.Temperature, AsuDbLocalizationDictionary.Температура, AsuSensorKind.Pressure, AsuDbLocalizationDictionary.Давление, AsuSensorKind.Flow,
      AsuDbLocalizationDictionary.Расход, AsuSensorKind.Level, AsuDbLocalizationDictionary.Уровень, AsuSensorKind.Displacement, AsuDbLocalizationDictionary.Перемещение,
      AsuSensorKind.Position, AsuDbLocalizationDictionary.Положение, AsuSensorKind.Weight, AsuDbLocalizationDictionary.Вес, AsuSensorKind.Analyzer,
      AsuDbLocalizationDictionary.Анализатор, AsuSensorKind.Other, AsuDbLocalizationDictionary.Прочее)]
public enum AsuSensorKind
{
    /// <summary>
    /// Temperature is the first value and DbAsuSensor's default. It is the only kind that shows
    /// StaticCharacteristic and lets TemperatureCharacteristic return text.
    /// </summary>
    Temperature,
    Pressure,
    Flow,
    Level,
    Displacement,
    Position,
    Weight,
    Analyzer,
    Other,
}
