using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.TableView;
using Eldeza.TableView.DataVisualisation;
using Eldeza.TableView.Visualization.Implementation;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TableView.Visualization.ViewModels;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.TableView.Visualization.Implementation: the table view profile editor. Its items factory takes WPF value converters, which don't load where WPF does not
/// run: the project holds the factory without them (the columns it makes take only its validator), and the start's
/// types take a class implementing its interface, so that the classes taking the factory are kept.
/// </summary>
public sealed class TableViewProfileEditorTests : IDisposable
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private StartedApplication? _application;

    /// <summary>
    /// The editor opened on a table view's profile as its window opens it (the view model factory, in a lifetime of the
    /// project) shows the profile's tree of the profile cache; on the table shape selected, the tree's context menu and
    /// the editor's button offer adding a column. Adding one checks the new column's name by building a WPF Binding of
    /// it, and the menu item's command casts the window it runs on to WPF's Window: neither loads here.
    /// </summary>
    [Fact]
    public async Task The_editor_opened_on_a_table_view_s_profile_shows_its_columns_and_offers_adding_one_on_the_table_shape()
    {
        await using var project = await OpenEditorProject();
        var (viewId, profileId) = TableView(project);
        var contents = new Factory<IConcurrentTableViewContentProvider>().Create(project);
        TableViewProfile? shown = null;
        Assert.True(SpinWait.SpinUntil(() => contents.GetContent(viewId).TryGetValue(out var content) && content.CurrentProfile.TryGetData(out shown), Wait));

        await using var window = project.CreateAsyncLifetime();
        var editor = new Factory<ProductId, IConcurrentEditTableViewProfileViewModel>().Create(window, profileId);

        Assert.True(editor.DataLoaded);
        var root = Assert.IsType<TableViewProfileRootTreeItem>(Assert.Single(editor.Profiles));
        Assert.Equal(shown!.Columns[0].ColumnFamilyId, Assert.Single(root.TableShapeTreeItem.Items).Id);
        // A change of the profile's cache entry that arrives later rebuilds the tree and clears its selection: the table
        // shape is selected again on the tree shown, as a user would, until both offer adding a column.
        Assert.True(SpinWait.SpinUntil(() =>
        {
            if (editor.Profiles.Single() is not TableViewProfileRootTreeItem { TableShapeTreeItem: var shape })
            {
                return false;
            }

            editor.SelectedTreeItem = shape;
            editor.ContextMenuProvider.Invalidate([shape]);
            var addColumn = editor.ContextMenuProvider.ContextMenuItems.Single(item => item.Name == Eldeza.TableView.Visualization.Resources.Strings.AddColumn);
            return addColumn.Command!.CanExecute(null) && editor.AddColumnCommand.CanExecute(null);
        }, Wait));
    }

    [Fact]
    public async Task A_group_moves_one_place_among_its_siblings_at_the_top_level_or_inside_a_group_but_not_past_either_end()
    {
        await using var project = await OpenProject();
        var validator = new Factory<IConcurrentTreeItemValidator>().Create(project);
        var root = new TableViewProfileRootTreeItem(NewProductId(), "Profile", 1,
            (ITableViewStructureCopier)RuntimeHelpers.GetUninitializedObject(typeof(TableViewStructureCopier)), false, false, false);
        var structure = root.TableStructureTreeItem;
        var (first, second) = (Group(validator, structure), Group(validator, structure));
        var (inner, lastInner) = (Group(validator, first), Group(validator, first));
        var controller = (IConcurrentTableViewShapeController)RuntimeHelpers.GetUninitializedObject(typeof(ConcurrentTableViewShapeController));

        Assert.Equal([false, true, true, false], new[] { controller.CanUpGroup(first), controller.CanDownGroup(first), controller.CanUpGroup(second), controller.CanDownGroup(second) });
        controller.UpGroup(second);
        controller.DownGroup(inner);

        Assert.Equal([second, first], structure.ConsiderableGroups.AsEnumerable());
        Assert.Equal([lastInner, inner], first.InnerGroups.AsEnumerable());
        Assert.Equal([true, false], new[] { controller.CanUpGroup(inner), controller.CanDownGroup(inner) });
    }

    public void Dispose()
    {
        _application?.Dispose();
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A project whose lifetime holds the items factory without its WPF value converters, its validator the project's.
    /// </summary>
    internal async Task<IAsyncNestedLifetime> OpenEditorProject()
    {
        var itemsFactory = (ConcurrentTableViewItemsFactory)RuntimeHelpers.GetUninitializedObject(typeof(ConcurrentTableViewItemsFactory));
        var project = await OpenProject([DispatchProxy.Create<IConcurrentTableViewItemsFactory, NotCalled>().GetType()],
            new InstanceRegistration<IProjectLifetimeTag>(itemsFactory));
        Validator(itemsFactory) = new Factory<IConcurrentTreeItemValidator>().Create(project);
        return project;
    }

    private async Task<IAsyncNestedLifetime> OpenProject(Type[]? testTypes = null, params IRegistration[] registrations)
    {
        var application = _application = new StartedApplication(_dataFolder, testTypes ?? Type.EmptyTypes);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        return await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(new IRegistration[]
            {
                new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)
            }.Concat(registrations).ToConstantList());
    }

    /// <summary>
    /// The type implementing the items factory's interface that the start's types take; none is built.
    /// </summary>
    public class NotCalled : DispatchProxy
    {
        protected override object Invoke(MethodInfo? targetMethod, object?[]? args) => throw new InvalidOperationException();
    }

    [UnsafeAccessor(UnsafeAccessorKind.Field, Name = "_validator")]
    private static extern ref IConcurrentTreeItemValidator Validator(ConcurrentTableViewItemsFactory factory);

    /// <summary>
    /// A table view showing a profile of one column.
    /// </summary>
    internal static (ViewId View, ProductId Profile) TableView(IAsyncNestedLifetime project)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
        ViewId viewId = default;
        ProductId profileId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var profile = access.NewNamedProduct("Ducts", null);
            Assert.True(profile.TryAddFamily(schema.GetPredefinedFamilyDescription(typeof(ITableViewProfile))!, out _));
            profile.AddPredefinedFamily<ITableViewColumnInfo>().EditableFacade().SetProperty(c => c.Index, 0)
                .SetProperty(c => c.ColumnWidth, ValueObjectsAccess.PositiveScalar.CreateOrThrow(1))
                .SetProperty(c => c.DisplayMode, ColumnDisplayMode.DisplayInTableViewAndDocument);
            profileId = profile.Id;
            var view = access.NewProduct().NewView<ITableView>();
            ((IProductView)view).AddPredefinedFamilyOrThrow<IViewPath>().EditableFacade().SetProperty(p => p.ViewName, "Ducts");
            view.AddPredefinedFamilyOrThrow<ICurrentTableViewProfile>().EditableFacade().SetProperty(p => p.ProfileProductId, profileId);
            viewId = view.Id;
        }, TransactionDescription.AddingTableView));
        return (viewId, profileId);
    }

    private static TableViewConsiderableGroupTreeItem Group(IConcurrentTreeItemValidator validator, ITableViewTreeItem parent)
    {
        var group = new TableViewConsiderableGroupTreeItem(validator, "Group", NewId(), parent, ConstantList<InstanceId>.Empty);
        if (parent is TableStructureTreeItem structure)
        {
            structure.AddConsiderableGroup(group);
        }
        else
        {
            ((TableViewConsiderableGroupTreeItem)parent).AddInnerGroup(group);
        }

        return group;
    }

    private static InstanceId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    private static ProductId NewProductId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
}
