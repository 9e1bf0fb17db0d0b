/*
 * Serializable snapshot of a flow/pressure pair as two plain doubles in SI units, cubic meters per
 * second and pascals. The pair constructor flattens the value objects, and
 * ToVolumetricFlowPressurePair rebuilds them from the stored numbers, so both directions must use
 * the same units.
 */
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
    [Serializable]
    public sealed class DtoVolumetricFlowPressurePair
    {
        /// <summary>
        /// Leaves both values at 0, for serializers that fill the properties afterwards.
        /// </summary>
        public DtoVolumetricFlowPressurePair(){ }

        public DtoVolumetricFlowPressurePair(VolumetricFlowPressurePair pair)
        {
	        Guard.ThrowIf.Argument.IsNull(pair, nameof(pair));
			VolumetricFlowInCubicMeterPerSecond = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMeterPerSecond(pair.VolumetricFlow.CubicMeterPerSecond);
			PressureInPascal = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Pascal.ValueInPascal(pair.Pressure.Pascal);
		}

        /// <summary>
        /// Wraps each stored number back in its unit type and passes it through CreateOrThrow
        /// before forming the pair.
        /// </summary>
        public VolumetricFlowPressurePair ToVolumetricFlowPressurePair()
        {
			return new VolumetricFlowPressurePair(
				VolumetricFlow.CreateOrThrow(Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.CubicMeterPerSecond.FromCubicMeterPerSecond(VolumetricFlowInCubicMeterPerSecond)),
				Pressure.CreateOrThrow(Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Pascal.FromPascal(PressureInPascal)));
		}

        public double VolumetricFlowInCubicMeterPerSecond { get; set; }
        public double PressureInPascal { get; set; }
    }
}
