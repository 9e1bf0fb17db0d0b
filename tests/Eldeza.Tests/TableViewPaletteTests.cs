using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadSpecificationPaletteSet;
using Eldeza.Container.Implementation;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ProjectDemo's "open table view" publishes the opened table view, which Eldeza.CadSpecificationPaletteSet's opened handler (and its double-click handler)
/// hands to the table view manager. The manager and its handlers take the specification palette set descriptor and are
/// built for the CAD host only (its palette holds Eldeza.Specification.Visualization's WPF control), so here the job is followed from the view model the
/// manager shows in that control: given the table view as it shows one, it holds the table Eldeza.TableView.DataVisualisation's table view view model
/// builds and tells the control that its table changed.
/// </summary>
public sealed class TableViewPaletteTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_view_model_the_table_view_manager_shows_holds_the_shown_table_view_s_table()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var viewId = TableViewViewModelTests.TableView(project);
        var viewModel = new Factory<IConcurrentTableViewViewModelInDeveloping>().Create(project);
        var changed = new List<string?>();
        viewModel.PropertyChanged += (_, args) =>
        {
            lock (changed)
            {
                changed.Add(args.PropertyName);
            }
        };

        // As the manager shows a table view once its palette holds the control: the view id, then the opened view published.
        viewModel.SpecificationViewId = viewId;
        new Factory<IConcurrentEventPublisher>().Create(project).Publish(typeof(ITableViewData), new OpenTableViewEventArgs(viewId));

        Assert.True(SpinWait.SpinUntil(() => viewModel.DataTable is { Rows.Count: 2 }, TimeSpan.FromSeconds(20)));
        Assert.Equal(viewId, viewModel.SpecificationViewId);
        Assert.Equal(["D-1", "D-2"], viewModel.DataTable!.Rows.Cast<DataRow>().Select(row => (string)row[0]));
        lock (changed)
        {
            Assert.Contains(nameof(viewModel.DataTable), changed);
        }
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
