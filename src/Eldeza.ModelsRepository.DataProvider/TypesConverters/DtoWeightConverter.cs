/*
 * Stores a Weight as a bare double in kilograms and restores it through Weight.CreateOrThrow, so
 * the persisted number carries no unit tag and is always read back as kilograms.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
	internal sealed class DtoWeightConverter : DtoConverter<Weight,double>
	{
		public override double ToDto(Weight objInstance)
		{
			Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
			return Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Kilogram.ValueInKilogram(objInstance.Kilogram);
		}

		public override Weight FromDto(double dtoObject)
		{
			return Weight.CreateOrThrow(Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Kilogram.FromKilogram(dtoObject));
		}
	}
}
