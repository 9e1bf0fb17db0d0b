/*
 * Stores a LuminousFlux as a double in lumens. ToDto unwraps its Lumen value, and FromDto rebuilds
 * a Lumen and passes it to LuminousFlux.CreateOrThrow, so a stored number that call rejects fails
 * on read.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Lighting;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoLuminousFluxConverter : DtoConverter<LuminousFlux, double>
{
	/// <inheritdoc />
	public override double ToDto(LuminousFlux objInstance)
	{
		return ValueObjectsAccess.Lumen.ValueInLumen(objInstance.Lumen);
	}

	/// <inheritdoc />
	public override LuminousFlux FromDto(double dtoObject)
	{
		return LuminousFlux.CreateOrThrow(ValueObjectsAccess.Lumen.FromLumen(dtoObject));
	}
}
