/*
 * Stores a Distance as a plain double in meters; reading goes through Distance.CreateOrThrow, so a
 * stored number the Distance type rejects raises an exception.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoDistanceConverter : DtoConverter<Distance, double>
{
    public override double ToDto(Distance objInstance)
    {
        return objInstance.Meter.ValueInMeter();
    }

    public override Distance FromDto(double dtoObject)
    {
        return Distance.CreateOrThrow(dtoObject.FromMeter());
    }
}
