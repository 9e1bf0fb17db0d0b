/*
 * Stores a Pressure as a double in pascals. ToDto unwraps its Pascal value, and FromDto rebuilds a
 * Pascal and passes it to Pressure.CreateOrThrow, so a stored number that call rejects fails on
 * read.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoPressureConverter : DtoConverter<Pressure, double>
{
	/// <inheritdoc />
	public override double ToDto(Pressure objInstance)
	{
		return ValueObjectsAccess.Pascal.ValueInPascal(objInstance.Pascal);
	}

	/// <inheritdoc />
	public override Pressure FromDto(double dtoObject)
	{
		return Pressure.CreateOrThrow(ValueObjectsAccess.Pascal.FromPascal(dtoObject));
	}
}
