/*
 * Converts a KilogramPerMeter value to a plain double in kilograms per meter and back through the
 * ValueObjectsAccess.KilogramPerMeter helpers. The stored number therefore always uses that unit,
 * and no unit tag is kept beside it.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoKilogramPerMeterConverter : DtoConverter<KilogramPerMeter, double>
{
	/// <inheritdoc />
	public override double ToDto(KilogramPerMeter objInstance)
	{
		return ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMeter(objInstance);
	}

	/// <inheritdoc />
	public override KilogramPerMeter FromDto(double dtoObject)
	{
		return ValueObjectsAccess.KilogramPerMeter.FromKilogramPerMeter(dtoObject);
	}
}
