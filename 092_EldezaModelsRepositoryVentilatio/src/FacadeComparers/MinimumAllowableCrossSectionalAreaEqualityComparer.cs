namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="IMinimumAllowableCrossSectionalArea"/> по значениям их свойств.
    /// </summary>
    public static class MinimumAllowableCrossSectionalAreaEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(IMinimumAllowableCrossSectionalArea x, IMinimumAllowableCrossSectionalArea? y)
        {
            return y is not null
                && x.MinimumAllowableCrossSectionalArea.Equals(y.MinimumAllowableCrossSectionalArea);
        }
    }
}
