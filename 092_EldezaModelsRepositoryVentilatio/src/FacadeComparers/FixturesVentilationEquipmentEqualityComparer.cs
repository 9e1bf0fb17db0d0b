using System.Linq;

namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="IFixturesVentilationEquipment"/> по значениям их свойств.
    /// </summary>
    public static class FixturesVentilationEquipmentEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(IFixturesVentilationEquipment x, IFixturesVentilationEquipment? y)
        {
            return y is not null
                && x.Length.Equals(y.Length)
                && x.PressureLossOnVolumetricFlowDependence.SequenceEqual(y.PressureLossOnVolumetricFlowDependence);
        }
    }
}
