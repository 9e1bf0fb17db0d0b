/*
 * ToDto returns the NonNegativeScalar through its implicit conversion to double. FromDto goes
 * through ValueObjectsAccess.NonNegativeScalar.CreateOrThrow, so every stored number is checked
 * again when it is read back.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoNonNegativeScalarConverter : DtoConverter<NonNegativeScalar, double>
{
	/// <inheritdoc />
	public override double ToDto(NonNegativeScalar objInstance)
	{
		return objInstance;
	}

	/// <inheritdoc />
	public override NonNegativeScalar FromDto(double dtoObject)
	{
		return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(dtoObject);
	}
}
