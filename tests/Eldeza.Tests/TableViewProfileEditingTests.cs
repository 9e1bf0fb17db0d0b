using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ContextMenu;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.ViewModels;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The table view profile's editing: 222's explorer commands and handler that open the editor, and 185's property
/// editors of its tree items.
/// </summary>
public sealed class TableViewProfileEditingTests : IDisposable
{
    private readonly TableViewProfileEditorTests _editor = new();

    /// <summary>
    /// The explorer's edit entry is offered on table view profiles, and on a table view for its profile; run on the
    /// profile, its handler (with the editor's view model factory) stops where the editor's WPF window loads. The view
    /// model that factory makes for the profile the view names shows that profile.
    /// </summary>
    [Fact]
    public async Task Edit_table_view_profile_is_offered_on_profiles_and_table_views_and_makes_the_editor_of_the_view_s_profile()
    {
        await using var project = await _editor.OpenEditorProject();
        var (viewId, profileId) = TableViewProfileEditorTests.TableView(project);
        var entry = new Factory<IConcurrentDataCacheWithCreation<ITableViewData>>().Create(project).GetOrAddDataCacheEntry(viewId.AsUntyped());
        var viewData = await Poll.Value(() => entry.TryGetData(out var data) ? data : null);
        var clickHandler = new Factory<IProductItemClickHandler>().Create(project);
        ProductItem Product(CategoryName category) => new("Ducts", profileId, clickHandler, new(ConstantList.Create(category)), new RepositoryItemComparer());
        var view = new ViewItem(viewData, viewId, BuiltInCategories.Components, new Factory<IConcurrentViewIconProvider>().Create(project),
            new Factory<IConcurrentViewItemClickHandler>().Create(project));
        var commands = new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project);
        var edit = commands.Single(c => c.Id == "EditTableViewProfileCommand");

        Assert.Equal([true, false], new[] { BuiltInCategories.TableViewsProfiles, BuiltInCategories.Components }.Select(c => edit.CanExecute([Product(c)])));
        Assert.True(commands.Single(c => c.Id == "EditTableViewProfileFromViewCommand").CanExecute([view]));
        var executor = edit.GetType().GetProperty("Executor", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(edit)!;
        var stop = await Assert.ThrowsAsync<FileNotFoundException>(() => (Task)executor.GetType()
            .GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Single(m => m.Name == "ExecuteAsync").Invoke(executor, [Product(BuiltInCategories.TableViewsProfiles)])!);
        Assert.Contains("PresentationFramework", stop.Message);
        Assert.Contains("EditTableViewProfileHandler", stop.StackTrace);

        await using var window = project.CreateAsyncLifetime();
        var editor = new Factory<ProductId, IConcurrentEditTableViewProfileViewModel>().Create(window, viewData.TableViewProfile.ProfileProductId);
        await Poll.Until(() => editor.DataLoaded);
        Assert.Equal("Ducts", Assert.IsType<TableViewProfileRootTreeItem>(Assert.Single(editor.Profiles)).ProfileName);
    }

    public void Dispose() => _editor.Dispose();
}
