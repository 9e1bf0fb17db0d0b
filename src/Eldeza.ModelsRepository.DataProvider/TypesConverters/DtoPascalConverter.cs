/*
 * Converts a Pascal value to a plain double in pascals and back through the
 * ValueObjectsAccess.Pascal helpers. The stored number therefore always means pascals, with no
 * unit written beside it.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoPascalConverter : DtoConverter<Pascal, double>
{
	/// <inheritdoc />
	public override double ToDto(Pascal objInstance)
	{
		return ValueObjectsAccess.Pascal.ValueInPascal(objInstance);
	}

	/// <inheritdoc />
	public override Pascal FromDto(double dtoObject)
	{
		return ValueObjectsAccess.Pascal.FromPascal(dtoObject);
	}
}
