using System.Linq;

namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="ISystemEnterVentilationEquipment"/> по значениям их свойств.
    /// </summary>
    public static class SystemEnterVentilationEquipmentEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(ISystemEnterVentilationEquipment x, ISystemEnterVentilationEquipment? y)
        {
            return y is not null
                && x.SystemType.Equals(y.SystemType)
                && x.MaxSpeed.Equals(y.MaxSpeed)
                && x.AirTemperature.Equals(y.AirTemperature)
                && x.EquivalentDiameter.Equals(y.EquivalentDiameter)
                && x.ColorTable.SequenceEqual(y.ColorTable);
        }
    }
}
