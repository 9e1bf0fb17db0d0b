/*
 * Converts a Meter value to a plain double in meters and back through the ValueObjectsAccess.Meter
 * helpers. The stored number therefore always means meters, with no unit written beside it.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoMeterConverter : DtoConverter<Meter, double>
{
	/// <inheritdoc />
	public override double ToDto(Meter objInstance)
	{
		return ValueObjectsAccess.Meter.ValueInMeter(objInstance);
	}

	/// <inheritdoc />
	public override Meter FromDto(double dtoObject)
	{
		return ValueObjectsAccess.Meter.FromMeter(dtoObject);
	}
}
