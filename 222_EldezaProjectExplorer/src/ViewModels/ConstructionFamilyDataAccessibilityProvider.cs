namespace Eldeza.ProjectExplorer.ViewModels
{
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Prisarix.Scaffolding;

    /// <inheritdoc cref="IFamilyDataAccessibilityProvider" />
    public sealed class ConstructionFamilyDataAccessibilityProvider : IFamilyDataAccessibilityProvider
    {
        /// <inheritdoc />
        public bool IsFamilyDataAccessible(IFamilyFacadeData facadeData)
        {
            Guard.ThrowIf.Argument.IsNull(facadeData);

            // Only construction collections and construction families may be edited; every other
            // type is rejected before accessibility is checked.
            switch (facadeData.Type)
            {
                case FamilyType.ConstructionCollection:
                case FamilyType.ConstructionFamily:
                    break;

                default:
                    return false;
            }

            // Among construction types, only public ones are accessible.
            return facadeData.Accessibility is FamilyAccessibility.Public;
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
