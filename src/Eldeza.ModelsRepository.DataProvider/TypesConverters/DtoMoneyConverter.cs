/*
 * Stores Money as a decimal count of conventional units. Using decimal keeps the amount out of
 * binary floating point. ToDto unwraps the ConventionalUnits value.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoMoneyConverter : DtoConverter<Money, decimal>
{
	/// <inheritdoc />
	public override decimal ToDto(Money objInstance)
	{
		return ValueObjectsAccess.ConventionalUnits.ValueInConventionalUnits(objInstance.ConventionalUnits);
	}

	/// <inheritdoc />
	public override Money FromDto(decimal dtoObject)
	{
		// The decimal is turned back into conventional units and passed to Money.CreateOrThrow, so
		// an amount it rejects fails on read.
		return Money.CreateOrThrow(ValueObjectsAccess.ConventionalUnits.FromConventionalUnits(dtoObject));
	}
}
