using System;
using Eldeza.TableView.DataVisualisation;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.TableView.DataVisualisation: a table view result holds a value exactly when it is available; a rebuild result without a table is a not found one.
/// </summary>
public sealed class TableViewDataVisualisationTests
{
    [Fact]
    public void OnlyAnAvailableResultHoldsItsValue()
    {
        Assert.True(TableViewResult<string>.Available("table").TryGetValue(out var value));
        Assert.Equal("table", value);
        Assert.False(TableViewResult<string>.Unavailable(TableViewStatus.NotReady).TryGetValue(out _));
        Assert.ThrowsAny<Exception>(() => TableViewResult<string>.Unavailable(TableViewStatus.Available));

        var notFound = TableViewRebuildResultEventArgs.SourceNotFound(new TableViewRebuildTag(1), TableViewStatus.HiddenBySourceModel);
        Assert.False(notFound.TryGetBuiltTable(out _, out _));
        Assert.ThrowsAny<Exception>(() => TableViewRebuildResultEventArgs.SourceNotFound(new TableViewRebuildTag(2), TableViewStatus.NotReady));
    }
}
