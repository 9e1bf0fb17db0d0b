/*
 * Stores a LinearWeight as a double in kilograms per meter. ToDto reads its KilogramPerMeter
 * value, and FromDto rebuilds that unit value and then wraps it again.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoLinearWeightConverter : DtoConverter<LinearWeight, double>
{
	/// <inheritdoc />
	public override double ToDto(LinearWeight objInstance)
	{
		ThrowIf.Argument.IsNull(objInstance);
		return ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMeter(objInstance.KilogramPerMeter);
	}

	/// <inheritdoc />
	public override LinearWeight FromDto(double dtoObject)
	{
		// LinearWeight.CreateOrThrow decides whether the stored number is acceptable, so a value
		// it rejects fails on read instead of producing a LinearWeight.
		return LinearWeight.CreateOrThrow(ValueObjectsAccess.KilogramPerMeter.FromKilogramPerMeter(dtoObject));
	}
}
