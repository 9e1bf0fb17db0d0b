using System.Linq;

namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="IAirDistributorEquipment"/> по значениям их свойств.
    /// </summary>
    public static class AirDistributorEquipmentEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(IAirDistributorEquipment x, IAirDistributorEquipment? y)
        {
            return y is not null
                && x.PressureLossOnVolumetricFlowDependenceInflow.SequenceEqual(y.PressureLossOnVolumetricFlowDependenceInflow)
                && x.PressureLossOnVolumetricFlowDependenceExhaust.SequenceEqual(y.PressureLossOnVolumetricFlowDependenceExhaust)
                && x.EquivalentDiameter.Equals(y.EquivalentDiameter);
        }
    }
}
