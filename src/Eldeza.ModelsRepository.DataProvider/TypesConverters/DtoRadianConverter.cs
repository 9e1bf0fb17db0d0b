/*
 * Converts a Radian value to a plain double in radians and back through the
 * ValueObjectsAccess.Radian helpers. The stored number therefore always means radians, with no
 * unit written beside it.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoRadianConverter : DtoConverter<Radian, double>
{
	/// <inheritdoc />
	public override double ToDto(Radian objInstance)
	{
		return ValueObjectsAccess.Radian.ValueInRadian(objInstance);
	}

	/// <inheritdoc />
	public override Radian FromDto(double dtoObject)
	{
		return ValueObjectsAccess.Radian.FromRadian(dtoObject);
	}
}
