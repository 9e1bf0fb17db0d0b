/*
 * Maps a VolumetricFlow to and from a bare double in cubic meters per second. FromDto rebuilds the
 * value through VolumetricFlow.CreateOrThrow, so 0.5 reads back as 0.5 m³/s.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoVolumetricFlowConverter : DtoConverter<VolumetricFlow, double>
{
    public override double ToDto(VolumetricFlow objInstance) =>
        ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMeterPerSecond(objInstance.CubicMeterPerSecond);

    public override VolumetricFlow FromDto(double dtoObject) =>
        VolumetricFlow.CreateOrThrow(ValueObjectsAccess.CubicMeterPerSecond.FromCubicMeterPerSecond(dtoObject));
}
