using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers;

/// <summary>
/// Pushes the drawable data of any family placed by a template through the controller of its facade type.
/// </summary>
internal interface IConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController
{
    /// <summary>
    /// Builds the family's data, pushes it into its cache and returns the entry as an entry of <typeparamref name="TData"/>.
    /// </summary>
    IDataCacheEntry<TData> PushDataAndGetAs<TData>(IDrawable family) where TData : class, IDrawableFamilyData;
}
