namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="ICalculatedSpeed"/> по значениям их свойств.
    /// </summary>
    public static class CalculatedSpeedEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(ICalculatedSpeed x, ICalculatedSpeed? y)
        {
            return y is not null
                && x.CalculatedSpeed.Equals(y.CalculatedSpeed);
        }
    }
}
