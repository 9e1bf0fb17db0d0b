namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="IDuckVentilationEquipment"/> по значениям их свойств.
    /// </summary>
    public static class DuckVentilationEquipmentEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(IDuckVentilationEquipment x, IDuckVentilationEquipment? y)
        {
            return y is not null
                && x.Length.Equals(y.Length)
                && x.Shift.Equals(y.Shift)
                && x.Angle.Equals(y.Angle)
                && x.ProfileHeight.Equals(y.ProfileHeight)
                && x.ProfileWidth.Equals(y.ProfileWidth);
        }
    }
}
