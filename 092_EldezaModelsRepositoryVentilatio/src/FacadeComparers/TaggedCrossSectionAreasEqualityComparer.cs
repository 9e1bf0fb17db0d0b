using System.Linq;

namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers
{
    /// <summary>
    /// Сравнение фасадов <see cref="ITaggedCrossSectionAreas"/> по значениям их свойств.
    /// </summary>
    public static class TaggedCrossSectionAreasEqualityComparer
    {
        /// <summary>
        /// Равны ли значения всех свойств двух фасадов.
        /// </summary>
        public static bool Equals(ITaggedCrossSectionAreas x, ITaggedCrossSectionAreas? y)
        {
            return y is not null
                && x.TaggedCrossSectionAreas.SequenceEqual(y.TaggedCrossSectionAreas);
        }
    }
}
