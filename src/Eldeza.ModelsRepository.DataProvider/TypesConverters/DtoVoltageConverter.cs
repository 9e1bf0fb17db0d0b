/*
 * Maps a Voltage to and from a bare double in volts. FromDto rebuilds the value through
 * Voltage.CreateOrThrow, so the number is read back as volts.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoVoltageConverter : DtoConverter<Voltage, double>
{
    public override double ToDto(Voltage objInstance) =>
        ValueObjectsAccess.Volt.ValueInVolt(objInstance.Volt);

    public override Voltage FromDto(double dtoObject) =>
        Voltage.CreateOrThrow(ValueObjectsAccess.Volt.FromVolt(dtoObject));
}
