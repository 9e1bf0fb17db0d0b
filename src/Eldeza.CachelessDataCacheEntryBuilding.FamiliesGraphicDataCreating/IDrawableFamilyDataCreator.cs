/*
 * Builds a data cache entry for a drawable family and reports the family interface type the
 * creator handles.
 */
namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;

using System;
using ModelsRepository.BasicData;
using ModelsRepository.Connection;
using ModelsRepository.DataCache;

internal interface IDrawableFamilyDataCreator
{
    Type FamilyInterfaceType
    {
        get;
    }

    IDataCacheEntry<IDrawableFamilyData> Create(IDrawable family, IRepositoryReadAccess readConnection);
}
