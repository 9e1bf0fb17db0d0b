namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="IDiffuserVentilationEquipment"/> по значениям их свойств.
    /// </summary>
    public static class DiffuserVentilationEquipmentEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(IDiffuserVentilationEquipment x, IDiffuserVentilationEquipment? y)
        {
            return y is not null
                && x.Length.Equals(y.Length)
                && x.FirstEndEquivalentDiameter.Equals(y.FirstEndEquivalentDiameter)
                && x.SecondEndEquivalentDiameter.Equals(y.SecondEndEquivalentDiameter);
        }
    }
}
