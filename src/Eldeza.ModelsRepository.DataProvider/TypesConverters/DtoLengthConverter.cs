/*
 * Stores a Length as a double in meters. ToDto reads the Length's Meter value, and FromDto
 * rebuilds a Meter and then wraps it in a Length.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoLengthConverter : DtoConverter<Length, double>
{
	/// <inheritdoc />
	public override double ToDto(Length objInstance)
	{
		ThrowIf.Argument.IsNull(objInstance);
		return ValueObjectsAccess.Meter.ValueInMeter(objInstance.Meter);
	}

	/// <inheritdoc />
	public override Length FromDto(double dtoObject)
	{
		// Length.CreateOrThrow decides whether the meter value is acceptable, so a stored number
		// it rejects fails here rather than yielding a Length.
		return Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(dtoObject));
	}
}
