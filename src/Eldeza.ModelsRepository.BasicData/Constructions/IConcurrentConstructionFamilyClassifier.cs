using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Нетипизированный классификатор семейств, назначаемых конструкциям и их рёбрам.
    /// </summary>
    public interface IConcurrentConstructionFamilyClassifier
    {
        /// <summary>
        /// Определяет, назначено ли семейство конструкции или её ребру.
        /// </summary>
        /// <param name="facadeId"> Идентификатор фасада семейства. </param>
        bool IsConstructionFamily(FamilyFacadeId facadeId);
    }
}
