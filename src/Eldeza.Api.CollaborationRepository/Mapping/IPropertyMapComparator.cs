namespace Eldeza.Api.CollaborationRepository.Mapping
{
    /// <summary>
    /// Compares property maps with the repository's version of the same element, keeping a cache
    /// that must be reset or invalidated when repository state changes.
    /// </summary>
    internal interface IPropertyMapComparator
    {
        /// <summary>
        /// Checks whether properties map is equal to the model properties
        /// of <see cref="PropertyValuesMap"/>
        /// </summary>
        bool IsPropertyMapEqual(PropertyValuesMap propertyValuesMap);

        /// <summary>
        /// Checks whether a given <see cref='PropertyMap'/> differs from the
        /// same element from the repository.
        /// </summary>
        bool IsPropertyMapEqual(PropertyMap propertyMap);

        /// <summary>
        /// Resets internal cache.
        /// </summary>
        void ResetCache();
        
        /// <summary>
        /// Invalidates internal cache for a given <see cref="PropertyMap"/>.
        /// </summary>
        void Invalidate(PropertyMap propertyMap);
    }
}
