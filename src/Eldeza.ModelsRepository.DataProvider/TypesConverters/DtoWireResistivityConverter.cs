/*
 * Stores a WireResistivity as a bare double in ohms per meter and rebuilds it through
 * WireResistivity.CreateOrThrow; the number carries no unit, so both directions must agree on ohms
 * per meter.
 */
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
	internal sealed class DtoWireResistivityConverter : DtoConverter<WireResistivity,double>
	{
		public override double ToDto(WireResistivity objInstance)
		{
			return Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.OhmPerMeter.ValueInOhmPerMeter(objInstance.OhmPerMeter);
		}

		public override WireResistivity FromDto(double dtoObject)
		{
			return WireResistivity.CreateOrThrow(Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.OhmPerMeter.FromOhmPerMeter(dtoObject));
		}
	}
}
