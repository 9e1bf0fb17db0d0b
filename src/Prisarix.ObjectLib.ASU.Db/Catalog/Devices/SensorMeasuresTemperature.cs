/*
 * Shows a sensor property only while its kind is Temperature; it gates
 * DbAsuSensor.StaticCharacteristic.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

public sealed class SensorMeasuresTemperature : IFilterPropertyProvider
{
    readonly DbAsuSensor _sensor;

    public SensorMeasuresTemperature(DbAsuSensor sensor)
    {
        Guard.ThrowIf.Argument.IsNull(sensor);
        _sensor = sensor;
    }

    public bool Visible => _sensor.SensorKind == AsuSensorKind.Temperature;
}
