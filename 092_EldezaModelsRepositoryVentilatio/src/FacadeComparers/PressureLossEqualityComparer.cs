namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="IPressureLoss"/> по значениям их свойств.
    /// </summary>
    public static class PressureLossEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(IPressureLoss x, IPressureLoss? y)
        {
            return y is not null
                && x.PressureLoss.Equals(y.PressureLoss);
        }
    }
}
