/*
 * ToDto returns the PositiveScalar through its implicit conversion to double. FromDto goes through
 * ValueObjectsAccess.PositiveScalar.CreateOrThrow, so every stored number is checked again when it
 * is read back.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoPositiveScalarConverter : DtoConverter<PositiveScalar, double>
{
	/// <inheritdoc />
	public override double ToDto(PositiveScalar objInstance)
	{
		return objInstance;
	}

	/// <inheritdoc />
	public override PositiveScalar FromDto(double dtoObject)
	{
		return ValueObjectsAccess.PositiveScalar.CreateOrThrow(dtoObject);
	}
}
