/*
 * Maps a Time to and from a bare double in seconds. FromDto rebuilds the value through
 * Time.CreateOrThrow, so the number is read back as seconds.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoTimeConverter : DtoConverter<Time, double>
{
    public override double ToDto(Time objInstance) =>
        ValueObjectsAccess.Second.ValueInSecond(objInstance.Second);

    public override Time FromDto(double dtoObject) =>
        Time.CreateOrThrow(ValueObjectsAccess.Second.FromSecond(dtoObject));
}
