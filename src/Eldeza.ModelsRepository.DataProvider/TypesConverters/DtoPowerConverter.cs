/*
 * Stores a Power as a double in watts. ToDto unwraps its Watt value, and FromDto rebuilds a Watt
 * and passes it to Power.CreateOrThrow, so a stored number that call rejects fails on read.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoPowerConverter : DtoConverter<Power, double>
{
	/// <inheritdoc />
	public override double ToDto(Power objInstance)
	{
		return ValueObjectsAccess.Watt.ValueInWatt(objInstance.Watt);
	}

	/// <inheritdoc />
	public override Power FromDto(double dtoObject)
	{
		return Power.CreateOrThrow(ValueObjectsAccess.Watt.FromWatt(dtoObject));
	}
}
