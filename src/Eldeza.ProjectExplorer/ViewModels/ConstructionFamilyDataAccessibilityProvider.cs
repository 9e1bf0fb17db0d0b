namespace Eldeza.ProjectExplorer.ViewModels
{
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.ModelsRepository.BasicData.Constructions;
    using Eldeza.ModelsRepository.PredefinedFamilies;

    /// <inheritdoc cref="IFamilyDataAccessibilityProvider" />
    public sealed class ConstructionFamilyDataAccessibilityProvider : IFamilyDataAccessibilityProvider
    {
        /// <summary>
        /// Tells the families used as constructions.
        /// </summary>
        private readonly IConcurrentConstructionFamilyClassifier _constructionFamilyClassifier;

        public ConstructionFamilyDataAccessibilityProvider(IConcurrentConstructionFamilyClassifier constructionFamilyClassifier)
        {
            Guard.ThrowIf.Argument.IsNull(constructionFamilyClassifier);

            _constructionFamilyClassifier = constructionFamilyClassifier;
        }

        /// <inheritdoc />
        public bool IsFamilyDataAccessible(IFamilyFacadeData facadeData)
        {
            Guard.ThrowIf.Argument.IsNull(facadeData);

            // Only construction families may be edited; every other family is rejected before
            // accessibility is checked.
            if (!_constructionFamilyClassifier.IsConstructionFamily(facadeData.FacadeId))
            {
                return false;
            }

            // Among construction families, only appendable ones are accessible.
            return facadeData.Accessibility is FamilyAccessibility.Appendable;
        }

        /// <inheritdoc />
        public bool IsFamilyDataRemovable(IFamilyFacadeData facadeData)
        {
            Guard.ThrowIf.Argument.IsNull(facadeData);

            // Any family whose type is not the default enum value may be removed.
            return facadeData.Type != default(FamilyType);
        }
    }
}
