namespace Eldeza.ProjectExplorer.ViewModels
{
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.ModelsRepository.BasicData.Constructions;
    using Eldeza.ModelsRepository.PredefinedFamilies;

    /// <inheritdoc cref="IFamilyDataAccessibilityProvider" />
    public sealed class LeaderTemplateFamilyDataAccessibilityProvider : IFamilyDataAccessibilityProvider
    {
        /// <summary>
        /// Классификатор семейств, используемых в качестве конструкций.
        /// </summary>
        private readonly IConcurrentConstructionFamilyClassifier _constructionFamilyClassifier;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="LeaderTemplateFamilyDataAccessibilityProvider"/>.
        /// </summary>
        /// <param name="constructionFamilyClassifier">
        /// Классификатор семейств, используемых в качестве конструкций.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="constructionFamilyClassifier"/> равен <see langword="null"/>.
        /// </exception>
        public LeaderTemplateFamilyDataAccessibilityProvider(IConcurrentConstructionFamilyClassifier constructionFamilyClassifier)
        {
            Guard.ThrowIf.Argument.IsNull(constructionFamilyClassifier);

            _constructionFamilyClassifier = constructionFamilyClassifier;
        }

        /// <inheritdoc />
        public bool IsFamilyDataAccessible(IFamilyFacadeData facadeData)
        {
            Guard.ThrowIf.Argument.IsNull(facadeData);

            // Запрещена модификация любых общих семейств и семейств конструкций.
            if ((facadeData.Accessibility is not FamilyAccessibility.Appendable) ||
                (_constructionFamilyClassifier.IsConstructionFamily(facadeData.FacadeId)))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public bool IsFamilyDataRemovable(IFamilyFacadeData facadeData)
        {
            Guard.ThrowIf.Argument.IsNull(facadeData);

            // В этой привязке запрещено удаление семейств, необходимых для работы выносок и сносок.
            return !facadeData.IsNecessary;
        }
    }
}
