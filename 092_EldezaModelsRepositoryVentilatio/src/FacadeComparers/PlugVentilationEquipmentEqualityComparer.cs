namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="IPlugVentilationEquipment"/> по значениям их свойств.
    /// </summary>
    public static class PlugVentilationEquipmentEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(IPlugVentilationEquipment x, IPlugVentilationEquipment? y)
        {
            return y is not null
                && x.EquivalentDiameter.Equals(y.EquivalentDiameter);
        }
    }
}
