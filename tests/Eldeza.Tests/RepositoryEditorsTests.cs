using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryEditors;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.RepositoryEditors: which property types the id editors take (their converters implement WPF's IValueConverter
/// and do not load here).
/// </summary>
public sealed class RepositoryEditorsTests
{
    [Fact]
    public void The_collection_resolver_takes_id_lists_and_the_single_resolver_one_id()
    {
        Assert.True(new InstanceIdCollectionEditorResolver().IsSupport(typeof(List<InstanceId>)));
        Assert.False(new InstanceIdCollectionEditorResolver().IsSupport(typeof(InstanceId)));
        Assert.True(new InstanceIdEditorResolver().IsSupport(typeof(InstanceId)));
    }
}
