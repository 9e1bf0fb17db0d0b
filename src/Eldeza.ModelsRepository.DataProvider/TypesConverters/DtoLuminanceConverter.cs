/*
 * Stores a Luminance as a double in candela per square meter. ToDto unwraps its
 * CandelaPerSquareMeter value, and FromDto rebuilds that value and wraps it back into a Luminance.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Lighting;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoLuminanceConverter : DtoConverter<Luminance, double>
{
	/// <inheritdoc />
	public override double ToDto(Luminance objInstance)
	{
		return ValueObjectsAccess.CandelaPerSquareMeter.ValueInCandelaPerSquareMeter(objInstance.CandelaPerSquareMeter);
	}

	/// <inheritdoc />
	public override Luminance FromDto(double dtoObject)
	{
		// Luminance.CreateOrThrow decides whether the stored number is acceptable, so a value it
		// rejects fails here on read.
		return Luminance.CreateOrThrow(ValueObjectsAccess.CandelaPerSquareMeter.FromCandelaPerSquareMeter(dtoObject));
	}
}
