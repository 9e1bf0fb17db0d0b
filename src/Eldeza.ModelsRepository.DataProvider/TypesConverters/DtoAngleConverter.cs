/*
 * Stores an Angle as a plain double of radians, and builds an Angle from such a number when
 * reading.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoAngleConverter : DtoConverter<Angle, double>
{
    public override double ToDto(Angle objInstance) => ValueObjectsAccess.Radian.ValueInRadian(objInstance.Radian);

    public override Angle FromDto(double dtoObject) => new Angle(ValueObjectsAccess.Radian.FromRadian(dtoObject));
}
