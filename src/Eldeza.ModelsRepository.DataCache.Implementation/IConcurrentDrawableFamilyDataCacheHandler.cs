/*
 * Declares drawable family caching by family type. A handler builds an adapter for a type, and the
 * adapter either pushes data combining grip group entries with a family facade entry or looks up
 * data by family id.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

internal interface IConcurrentDrawableFamilyDataCacheAdapter
{
    IDataCacheEntry<IDrawableFamilyDataDefinedByFacade> PushData(FamilyId familyId,
        IReadOnlyList<IDataCacheEntry<GripGroup>> gripGroups, IDataCacheEntry<IPredefinedFamilyFacade> familyCache);

    IDataCacheEntry<IDrawableFamilyDataDefinedByFacade> TryGetData(FamilyId familyId);
}

internal interface IConcurrentDrawableFamilyDataCacheHandler
{
    IConcurrentDrawableFamilyDataCacheAdapter BuildAdapter(Type familyType);
}
