/*
 * These tests check that a table view profile saved through the repository commands client is
 * written to the profile product and read back by the table view content provider. Each test
 * starts an application on its own temporary data folder and opens a project. It then builds a
 * one-column profile and a table view showing it in a single transaction, and polls the provider
 * until the view's current profile is available. Only after that does it send an
 * UpdateTableViewProfileCommand built from that profile. One test checks the returned translation
 * map and the columns shown afterwards. The other deprecates the profile product first and expects
 * the command to give no output.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.RepositoryCommands.Client;
using Eldeza.TableView;
using Eldeza.TableView.DataVisualisation;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Editor.Basic.Reactors's table view profile update, which Eldeza.TableView.Visualization.Implementation's profile editor saves through: the profile sent through the command bus
/// is written to the profile product, and the table view showing the profile reads it back.
/// </summary>
public sealed class TableViewProfileUpdateTests : IDisposable
{
    /// <summary>
    /// Upper bound for polling content that is built in the background; SpinUntil returns false on
    /// timeout, so the surrounding Assert.True fails instead of the test hanging.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own data folder
    /// under the temporary path.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_profile_saved_with_one_more_column_is_shown_by_the_table_view_with_the_column_s_stored_id()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (viewId, profileId) = TableView(project);
        var provider = new Factory<IConcurrentTableViewContentProvider>().Create(project);
        TableViewProfile? current = null;
        // Polls until the provider has content for the view and its current profile has data;
        // current keeps the profile from the successful check and is the base the update is built
        // from.
        Assert.True(SpinWait.SpinUntil(() => provider.GetContent(viewId).TryGetValue(out var content) && content.CurrentProfile.TryGetData(out current), Wait));

        // A column added in the editor carries an id of its own until the save gives it the stored family's id.
        var added = new ColumnInfo(new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), "Mark",
            ValueObjectsAccess.PositiveScalar.CreateOrThrow(2), ColumnDisplayMode.DisplayInTableViewAndDocument);
        // The command's profile is current with the added column appended after the existing one;
        // WaitAsync throws a TimeoutException if no answer arrives within 30 seconds.
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(
            new UpdateTableViewProfileCommand(profileId, current! with { Columns = current.Columns.AsEnumerable().Append(added).ToConstantList() }))
            .WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetOutput(out var map));
        // The map has exactly one entry, for the single added column, and its value is the id of
        // the family the save stored for it.
        var stored = Assert.Single(map.TranslationMap.AsEnumerable()).Value;
        Assert.NotEqual(added.ColumnFamilyId, stored);
        TableViewProfile? shown = null;
        // The update reaches the provider asynchronously, so until it does the view can still show
        // the one-column profile; waiting for two columns skips that stale state.
        Assert.True(SpinWait.SpinUntil(() => provider.GetContent(viewId).TryGetValue(out var content) && content.CurrentProfile.TryGetData(out shown)
            && shown.Columns.Count == 2, Wait));
        // The original column keeps its id and comes first, and the added column follows under its
        // stored id rather than the editor's id.
        Assert.Equal([current.Columns[0].ColumnFamilyId, stored], shown!.Columns.AsEnumerable().Select(c => c.ColumnFamilyId));
        Assert.Equal("Mark", shown.Columns[1].Name);
    }

    [Fact]
    public async Task A_profile_saved_after_its_product_was_deprecated_is_not_answered_as_saved()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (viewId, profileId) = TableView(project);
        var provider = new Factory<IConcurrentTableViewContentProvider>().Create(project);
        TableViewProfile? current = null;
        Assert.True(SpinWait.SpinUntil(() => provider.GetContent(viewId).TryGetValue(out var content) && content.CurrentProfile.TryGetData(out current), Wait));

        // The editor still holds the profile while its product is deprecated (as the deprecate command does).
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(profileId, out var profile));
            // Adding the IDeprecatedObject family inside a ProductDeprecating transaction marks
            // the profile product as deprecated while current still holds its old data.
            profile.AddFamilyOrThrow<IDeprecatedObject>();
        }, TransactionDescription.ProductDeprecating));
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(
            new UpdateTableViewProfileCommand(profileId, current! with { Name = "Renamed" }))
            .WaitAsync(TimeSpan.FromSeconds(30));

        // No output means the command did not report the profile as saved.
        Assert.False(result.TryGetOutput(out _));
    }

    public void Dispose()
    {
        // The folder is removed only if it exists.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A table view showing a profile of one column.
    /// </summary>
    private static (ViewId View, ProductId Profile) TableView(IAsyncNestedLifetime project)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
        ViewId viewId = default;
        ProductId profileId = default;
        // The ids are assigned inside the transaction callback, so they start as defaults and are
        // valid only if the transaction succeeds.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var profile = access.NewNamedProduct("Ducts", null);
            // The profile family is added by its predefined description from the schema, and a
            // single column at index 0 with width 1 follows.
            Assert.True(profile.TryAddFamily(schema.GetPredefinedFamilyDescription(typeof(ITableViewProfile))!, out _));
            profile.AddPredefinedFamily<ITableViewColumnInfo>().EditableFacade().SetProperty(c => c.Index, 0)
                .SetProperty(c => c.ColumnWidth, ValueObjectsAccess.PositiveScalar.CreateOrThrow(1));
            profileId = profile.Id;
            var view = access.NewProduct().NewView<ITableView>();
            // The view finds its profile through this property, which holds the profile product's
            // id.
            view.AddPredefinedFamilyOrThrow<ICurrentTableViewProfile>().EditableFacade().SetProperty(p => p.ProfileProductId, profileId);
            viewId = view.Id;
        }, TransactionDescription.AddingTableView));
        return (viewId, profileId);
    }
}
