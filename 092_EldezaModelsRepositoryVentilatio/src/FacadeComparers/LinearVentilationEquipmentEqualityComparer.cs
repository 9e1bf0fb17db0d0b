namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="ILinearVentilationEquipment"/> по значениям их свойств.
    /// </summary>
    public static class LinearVentilationEquipmentEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(ILinearVentilationEquipment x, ILinearVentilationEquipment? y)
        {
            return y is not null
                && x.EquivalentDiameter.Equals(y.EquivalentDiameter)
                && x.AbsoluteRoughness.Equals(y.AbsoluteRoughness)
                && x.Length.Equals(y.Length);
        }
    }
}
