/*
 * Stores a Current as a double in amperes. Reading rebuilds it through Current.CreateOrThrow, so a
 * number it rejects fails the conversion.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoCurrentConverter : DtoConverter<Current, double>
{
    public override double ToDto(Current objInstance) => ValueObjectsAccess.Ampere.ValueInAmpere(objInstance.Ampere);

    public override Current FromDto(double dtoObject) => Current.CreateOrThrow(ValueObjectsAccess.Ampere.FromAmpere(dtoObject));
}
