using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView;
using Eldeza.TableView.Visualization.Implementation;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.TableView.Visualization.Implementation: the table view profile editor's tree checked as the editor checks it before saving (the whole
/// tree, children first) by the project lifetime's validator and its registered rules. The tree is
/// built here item by item: the editor's items factory takes WPF value converters, which don't load
/// where WPF does not run, and a column name that is not empty reaches WPF's Binding in one rule, so
/// the columns here are refused by the rules before it.
/// </summary>
public sealed class TableViewProfileValidationTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private StartedApplication? _application;

    [Fact]
    public async Task A_profile_with_two_columns_of_one_name_or_a_column_without_a_name_is_refused_and_one_without_columns_accepted()
    {
        await using var project = await OpenProject();
        var validator = new Factory<IConcurrentTreeItemValidator>().Create(project);

        var wrong = Root();
        var shape = wrong.TableShapeTreeItem;
        var second = new TableViewColumnTreeItem(validator, string.Empty, NewId(), shape);
        shape.AddItem(new TableViewColumnTreeItem(validator, string.Empty, NewId(), shape));
        shape.AddItem(second);
        wrong.ValidateTree();

        Assert.True(wrong.HasError);
        Assert.Equal(new[] { Strings.ColumnNameIsNotUniqueError, Strings.ColumnNameIsNotUniqueError }, Errors(shape));

        shape.Remove(second);

        Assert.True(wrong.HasError);
        Assert.Equal(new[] { Strings.EmptyColumnNameError }, Errors(shape));

        var valid = Root();
        AddGroup(validator, valid.TableStructureTreeItem, InitialValueSettingMethod.StartOver);
        valid.ValidateTree();

        Assert.False(valid.HasError);
    }

    [Fact]
    public async Task Only_the_group_that_opens_the_counting_must_start_its_counter_over()
    {
        await using var project = await OpenProject();
        var validator = new Factory<IConcurrentTreeItemValidator>().Create(project);
        var root = Root();
        var first = AddGroup(validator, root.TableStructureTreeItem, InitialValueSettingMethod.ContinuePrevious);
        var second = AddGroup(validator, root.TableStructureTreeItem, InitialValueSettingMethod.ContinuePrevious);
        var firstInner = AddGroup(validator, first, InitialValueSettingMethod.ContinuePrevious);
        var secondInner = AddGroup(validator, second, InitialValueSettingMethod.ContinuePrevious);

        root.ValidateTree();

        Assert.Equal(new[] { Strings.FirstGroupMustHaveStartingOverPolicy, string.Empty, Strings.FirstGroupMustHaveStartingOverPolicy, string.Empty },
            new[] { first, second, firstInner, secondInner }.Select(group => group.ReflectionItem.Error));
        Assert.True(root.HasError);
    }

    private Task<IAsyncNestedLifetime> OpenProject() => (_application = new StartedApplication(_dataFolder)).OpenProject(_dataFolder);

    /// <summary>
    /// The root keeps the editor's copier for its copy and paste commands, which these tests don't run;
    /// the copier's items factory is one of the classes that take WPF converters.
    /// </summary>
    private static TableViewProfileRootTreeItem Root() => new(NewProductId(), "Profile", 1,
        (ITableViewStructureCopier)RuntimeHelpers.GetUninitializedObject(typeof(TableViewStructureCopier)), false, false, false);

    private static TableViewConsiderableGroupTreeItem AddGroup(IConcurrentTreeItemValidator validator, ITableViewTreeItem parent, InitialValueSettingMethod counting)
    {
        var group = new TableViewConsiderableGroupTreeItem(validator, "Group", NewId(), parent, ConstantList<InstanceId>.Empty);
        group.ReflectionItem.InitialValueSettingMethod = counting;
        switch (parent)
        {
            case TableStructureTreeItem structure:
                structure.AddConsiderableGroup(group);
                break;
            case TableViewConsiderableGroupTreeItem parentGroup:
                parentGroup.AddInnerGroup(group);
                break;
        }

        return group;
    }

    private static string[] Errors(TableShapeTreeItem shape) => shape.Items.ToReadOnly().AsEnumerable().Select(column => column.Error).ToArray();

    private static InstanceId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    private static ProductId NewProductId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    public void Dispose()
    {
        _application?.Dispose();
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
