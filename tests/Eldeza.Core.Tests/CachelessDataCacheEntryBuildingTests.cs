/*
 * Checks that a cacheless entry keeps the id and data it was built from. It also checks that an
 * entry built from data alone throws NotSupportedException when its Id is read.
 */
using System;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.ModelsRepository.DataProvider;
using Xunit;

namespace Eldeza.Core.Tests;

public class CachelessDataCacheEntryBuildingTests
{
    [Fact]
    public void An_entry_keeps_its_id_and_data_and_one_built_without_an_id_refuses_it()
    {
        var id = new InstanceId(new RepositoryObjectId(ModelId.Null, new ModelObjectId(Guid.NewGuid())));

        var entry = CachelessDataCacheEntry.FromData(id, "data");
        Assert.Equal(id, entry.Id);
        Assert.Equal("data", entry.GetData());

        // The exception comes when Id is read, not when the entry is built from data alone.
        Assert.Throws<NotSupportedException>(() => CachelessDataCacheEntry.FromData("data").Id);
    }
}
