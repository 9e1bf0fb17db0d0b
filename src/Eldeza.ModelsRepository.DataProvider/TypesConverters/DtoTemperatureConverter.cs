/*
 * Maps a Temperature to and from a bare double in kelvin. The stored number carries no unit, so
 * FromDto reads it back as kelvin through Temperature.CreateOrThrow.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoTemperatureConverter : DtoConverter<Temperature, double>
{
    public override double ToDto(Temperature objInstance) =>
        ValueObjectsAccess.Kelvin.ValueInKelvin(objInstance.Kelvin);

    public override Temperature FromDto(double dtoObject) =>
        Temperature.CreateOrThrow(ValueObjectsAccess.Kelvin.FromKelvin(dtoObject));
}
