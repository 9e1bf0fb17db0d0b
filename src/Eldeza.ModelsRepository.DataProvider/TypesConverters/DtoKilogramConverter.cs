/*
 * Converts a Kilogram value to a plain double in kilograms and back through the
 * ValueObjectsAccess.Kilogram helpers, so the stored number is always expressed in kilograms and
 * no unit is written with it.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoKilogramConverter : DtoConverter<Kilogram, double>
{
	/// <inheritdoc />
	public override double ToDto(Kilogram objInstance)
	{
		return ValueObjectsAccess.Kilogram.ValueInKilogram(objInstance);
	}

	/// <inheritdoc />
	public override Kilogram FromDto(double dtoObject)
	{
		return ValueObjectsAccess.Kilogram.FromKilogram(dtoObject);
	}
}
