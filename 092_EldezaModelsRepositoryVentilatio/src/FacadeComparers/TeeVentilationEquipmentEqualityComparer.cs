namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="ITeeVentilationEquipment"/> по значениям их свойств.
    /// </summary>
    public static class TeeVentilationEquipmentEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(ITeeVentilationEquipment x, ITeeVentilationEquipment? y)
        {
            return y is not null
                && x.BranchAngle.Equals(y.BranchAngle)
                && x.TrunkLength.Equals(y.TrunkLength)
                && x.BranchLength.Equals(y.BranchLength)
                && x.DistanceToIntersection.Equals(y.DistanceToIntersection);
        }
    }
}
