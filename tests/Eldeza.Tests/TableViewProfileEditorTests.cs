using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.Implementation;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 185: the profile editor's shape controller, which the tree's context menu commands call, moving groups. The editor's
/// items factory, which the controller takes to add columns, takes WPF value converters that don't load where WPF does
/// not run: the tree is built here item by item, and the controller's group moves use none of what it takes.
/// </summary>
public sealed class TableViewProfileEditorTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private StartedApplication? _application;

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

    private async Task<IAsyncNestedLifetime> OpenProject()
    {
        var application = _application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        return await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration),
            new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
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
