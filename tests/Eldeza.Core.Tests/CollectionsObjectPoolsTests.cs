/*
 * Checks that a list taken from the shared int list pool comes back empty after it was filled and
 * returned.
 */
using Eldeza.CollectionsObjectPools;
using Xunit;

namespace Eldeza.Core.Tests;

public sealed class CollectionsObjectPoolsTests
{
    [Fact]
    public void A_pooled_list_comes_back_empty()
    {
        var list = ListPool<int>.Instance.Get();
        list.Add(1);
        ListPool<int>.Instance.Return(list);

        Assert.Empty(ListPool<int>.Instance.Get());
    }
}
