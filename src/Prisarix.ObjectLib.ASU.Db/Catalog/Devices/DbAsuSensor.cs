/*
 * Catalog type for ASU sensors: a kind, a temperature-only static characteristic and an operating
 * principle, plus a per-type empty object shared through a static reference that is null until
 * SetEmptyObject runs.
 */
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

[ItemSerializable]
[DataType(Name = "AsuSensor", Text = AsuDbLocalizationDictionary.Датчики,
    Category = AsuDbLocalizationDictionary.Устройства_Датчики,
    Application = new[] { ApplicationTypeEnum.Asu })]
public sealed class DbAsuSensor : DbAsuFieldDevice
{
    AsuSensorKind _sensorKind;

    public override void SetEmptyObject(IDbObject emptyObject)
    {
        Guard.ThrowIf.Argument.IsNull(emptyObject);
        EmptyObjRef = emptyObject;
    }

    public static IDbObject EmptyObjRef { get; private set; } = null!;

    [DataFieldPrimitive(Name = nameof(SensorKind), Text = AsuDbLocalizationDictionary.ТипДатчика, Category = PlatformLocalizationDictionary.Конфигурация,
               DefaultValue = AsuSensorKind.Temperature, AllowFilter = true), PropertyOrder(200)]
    public AsuSensorKind SensorKind
    {
        get => _sensorKind;
        // Set through SetCategoryChangedValue, unlike the two string properties, which assign
        // directly.
        set => SetCategoryChangedValue(ref _sensorKind, value);
    }

    string _staticCharacteristic = string.Empty;

    // Shown only while SensorMeasuresTemperature is visible, that is, for the Temperature kind.
    // Changing the kind does not clear the stored text, but TemperatureCharacteristic then returns
    // empty.
    [DataFieldPrimitive(Name = nameof(StaticCharacteristic), Text = AsuDbLocalizationDictionary.НСХ, Category = PlatformLocalizationDictionary.Конфигурация),
     DynamicPropertyFilter(typeof(SensorMeasuresTemperature)),
     PropertyOrder(201)]
    public string StaticCharacteristic
    {
        get => _staticCharacteristic;
        set
        {
            // Null is rejected; empty is allowed. The text is kept untrimmed, and trimming happens
            // only in TemperatureCharacteristic.
            Guard.ThrowIf.Argument.IsNull(value);
            _staticCharacteristic = value;
        }
    }

    string _operatingPrinciple = string.Empty;

    [DataFieldPrimitive(Name = nameof(OperatingPrinciple), Text = AsuDbLocalizationDictionary.ПринципДействия, Category = PlatformLocalizationDictionary.Конфигурация),
     PropertyOrder(202)]
    public string OperatingPrinciple
    {
        get => _operatingPrinciple;
        set
        {
            // Null is rejected, and the text is stored exactly as given.
            Guard.ThrowIf.Argument.IsNull(value);
            _operatingPrinciple = value;
        }
    }

    public override IEnumerable<Enum> Images => new List<Enum>() { OpsImages.OpsImages.Датчик };
}
