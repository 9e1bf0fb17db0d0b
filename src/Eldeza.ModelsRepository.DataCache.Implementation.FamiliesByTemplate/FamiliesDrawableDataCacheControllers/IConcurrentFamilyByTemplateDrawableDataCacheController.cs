using System;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers;

/// <summary>
/// Builds and stores the drawable data of one kind of family placed by a template, keyed by family id.
/// </summary>
internal interface IConcurrentFamilyByTemplateDrawableDataCacheController
{
    /// <summary>
    /// The family facade type this controller builds data for.
    /// </summary>
    Type FamilyFacadeType { get; }

    /// <summary>
    /// Whether the cache holds an entry for the family.
    /// </summary>
    bool Contains(FamilyId familyId);

    /// <summary>
    /// Builds the family's data and pushes it into the cache, returning its entry.
    /// </summary>
    IDataCacheEntry<IDrawableFamilyData> PushData(IDrawable family);
}
