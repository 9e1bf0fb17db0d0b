namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="ITotalPressureLoss"/> по значениям их свойств.
    /// </summary>
    public static class TotalPressureLossEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(ITotalPressureLoss x, ITotalPressureLoss? y)
        {
            return y is not null
                && x.TotalPressureLoss.Equals(y.TotalPressureLoss);
        }
    }
}
