namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="IDuctBendVentilationEquipment"/> по значениям их свойств.
    /// </summary>
    public static class DuctBendVentilationEquipmentEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(IDuctBendVentilationEquipment x, IDuctBendVentilationEquipment? y)
        {
            return y is not null
                && x.RoundingRadius.Equals(y.RoundingRadius)
                && x.Angle.Equals(y.Angle)
                && x.ProfileHeight.Equals(y.ProfileHeight)
                && x.ProfileWidth.Equals(y.ProfileWidth);
        }
    }
}
