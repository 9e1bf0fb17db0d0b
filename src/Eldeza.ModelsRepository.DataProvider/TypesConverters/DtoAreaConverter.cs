/*
 * Stores an Area as a double in square meters. Reading goes through Area.CreateOrThrow, so a
 * number that Area refuses fails the conversion instead of yielding an Area.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoAreaConverter : DtoConverter<Area, double>
{
    public override double ToDto(Area objInstance)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);
        return ValueObjectsAccess.SquareMeter.ValueInSquareMeter(objInstance.SquareMeter);
    }

    public override Area FromDto(double dtoObject) => Area.CreateOrThrow(ValueObjectsAccess.SquareMeter.FromSquareMeter(dtoObject));
}
