/*
 * Exercises the table view profile editor in projects opened by the editor test helper this class
 * owns, and whose Dispose cleans up. The first test checks where the explorer's edit command is
 * offered. It then runs that command's non-public executor by reflection until it stops on a
 * missing WPF assembly. The next two tests build counters and post-summation mask view models
 * through container factories in a window lifetime. They also feed a column validator by writing
 * private fields of an uninitialized tree item through UnsafeAccessor. The sorting order test
 * needs no project. Cache data arrives asynchronously, so several steps poll.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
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
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.TableView;
using Eldeza.TableView.Visualization;
using Eldeza.TableView.Visualization.Implementation;
using Eldeza.TableView.Visualization.Implementation.TreeItemValidators;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TableView.Visualization.ViewModels;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using ImplementationStrings = Eldeza.TableView.Visualization.Implementation.Resources.Strings;
using VisualizationStrings = Eldeza.TableView.Visualization.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// The table view profile's editing: Eldeza.ProjectExplorer's explorer commands and handler that open the editor, and Eldeza.TableView.Visualization.Implementation's property
/// editors of its tree items.
/// </summary>
public sealed class TableViewProfileEditingTests : IDisposable
{
    /// <summary>
    /// Owns the started application and data folder for every project these tests open.
    /// </summary>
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
        // The entry fills asynchronously, so the lambda returns null until data is there and
        // Poll.Value keeps asking.
        var entry = new Factory<IConcurrentDataCacheWithCreation<ITableViewData>>().Create(project).GetOrAddDataCacheEntry(viewId.AsUntyped());
        var viewData = await Poll.Value(() => entry.TryGetData(out var data) ? data : null);
        var clickHandler = new Factory<IProductItemClickHandler>().Create(project);
        // A product item named "Ducts" on the profile id, with the single category given, so
        // CanExecute can be compared per category.
        ProductItem Product(CategoryName category) => new("Ducts", profileId, clickHandler, new(ConstantList.Create(category)), new RepositoryItemComparer());
        var view = new ViewItem(viewData, viewId, BuiltInCategories.Components, new Factory<IConcurrentViewIconProvider>().Create(project),
            new Factory<IConcurrentViewItemClickHandler>().Create(project));
        var commands = new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project);
        // Single throws unless exactly one command has this id.
        var edit = commands.Single(c => c.Id == "EditTableViewProfileCommand");

        // Edit is offered for an item in TableViewsProfiles and refused for the same item in
        // Components.
        Assert.Equal([true, false], new[] { BuiltInCategories.TableViewsProfiles, BuiltInCategories.Components }.Select(c => edit.CanExecute([Product(c)])));
        Assert.True(commands.Single(c => c.Id == "EditTableViewProfileFromViewCommand").CanExecute([view]));
        // Executor is a non-public instance property. ExecuteAsync is looked up among methods
        // declared on the executor's own type, and the Task it returns is awaited so its exception
        // surfaces.
        var executor = edit.GetType().GetProperty("Executor", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(edit)!;
        var stop = await Assert.ThrowsAsync<FileNotFoundException>(() => (Task)executor.GetType()
            .GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Single(m => m.Name == "ExecuteAsync").Invoke(executor, [Product(BuiltInCategories.TableViewsProfiles)])!);
        // The message names PresentationFramework and the stack passes through
        // EditTableViewProfileHandler. Together they show the handler ran until WPF was needed.
        Assert.Contains("PresentationFramework", stop.Message);
        Assert.Contains("EditTableViewProfileHandler", stop.StackTrace);

        // This lifetime is disposed before the project, in reverse order of the using
        // declarations.
        await using var window = project.CreateAsyncLifetime();
        var editor = new Factory<ProductId, IConcurrentEditTableViewProfileViewModel>().Create(window, viewData.TableViewProfile.ProfileProductId);
        await Poll.Until(() => editor.DataLoaded);
        // "Ducts" is the name the TableView helper gives the profile product.
        Assert.Equal("Ducts", Assert.IsType<TableViewProfileRootTreeItem>(Assert.Single(editor.Profiles)).ProfileName);
    }

    /// <summary>
    /// The mask dialogs of a group's columns, as their providers make their view models for the group the editor shows:
    /// the counters view model lists the global counter and the group's, and gives the chosen one in brackets; the
    /// post-summation view model made on it with a column's mask checks that mask and holds it.
    /// </summary>
    [Fact]
    public async Task A_group_s_mask_dialogs_offer_its_counters_and_check_the_post_summation_mask_made_of_them()
    {
        await using var project = await _editor.OpenEditorProject();
        var (_, profileId) = TableViewProfileEditorTests.TableView(project);
        await using var window = project.CreateAsyncLifetime();
        var editor = new Factory<ProductId, IConcurrentEditTableViewProfileViewModel>().Create(window, profileId);
        await Poll.Until(() => editor.DataLoaded);
        var root = Assert.IsType<TableViewProfileRootTreeItem>(Assert.Single(editor.Profiles));
        // The group is made with the project's validator and no ids in its list. It is added to
        // the root's structure so the counters provider can see it.
        var group = new TableViewConsiderableGroupTreeItem(new Factory<IConcurrentTreeItemValidator>().Create(project), "Ducts group",
            NewId(), root.TableStructureTreeItem, ConstantList<InstanceId>.Empty);
        root.TableStructureTreeItem.AddConsiderableGroup(group);
        var countersProvider = new Factory<ITableViewDataFromTreeItemExtractor>().Create(project).GetTableViewGroupCountersProvider(group);

        var counters = new Factory<ITableViewGroupCountersProvider, ITableViewCountersViewModel>().Create(window, countersProvider);
        // The global counter comes first, then the group listed by its name.
        Assert.Equal([ModelsRepository.BasicData.Resources.Strings.GlobalCounter, "Ducts group"],
            counters.Counters.Cast<CounterTreeItem>().Select(c => c.Name.Text));
        Assert.Equal(profileId.AsUntyped(), counters.GlobalCounterId);
        GroupCounter? chosen = null;
        counters.CounterSelected += (_, counter) => chosen = counter;
        // Selecting index 1 and executing its double-click command raises CounterSelected for the
        // group.
        counters.SelectedItem = counters.Counters[1];
        ((CounterTreeItem)counters.Counters[1]).DoubleClickCommand.Execute(null);
        // The chosen counter carries the group's id and its name wrapped in brackets.
        Assert.Equal(new GroupCounter(group.Id, "[Ducts group]"), chosen);

        // The mask joins {c0} and {s0} as text, with the group's id as its one counter id.
        var mask = new TableViewPostSummationMask("{c0}+\": \"+{s0}", ConstantList.Create(group.Id), SummationKind.Text);
        var postSummation = new Factory<TableViewPostSummationMask, ITableViewCountersViewModel, ITableViewPostSummationParametersViewModel>()
            .Create(window, mask, counters);
        postSummation.CheckMaskCommand.Execute(null);
        // A valid mask reports an empty error and keeps the mask unchanged.
        Assert.Equal((PostSummationMaskStatus.Valid, ""), (postSummation.MaskStatus, postSummation.Error));
        Assert.Equal(mask, postSummation.PostSummationMask);
    }

    /// <summary>
    /// The post-summation mask's check, as its dialog's view model and the column's validator make it: a mask that
    /// holds unavailable elements, one without the sum and one that does not compile to a text are refused, each with
    /// its own message (the last naming the sum's type); the validator passes a valid or hidden mask and refuses the
    /// broken one with the same message.
    /// </summary>
    [Fact]
    public async Task A_post_summation_mask_with_unavailable_elements_without_the_sum_or_not_giving_a_text_is_refused()
    {
        await using var project = await _editor.OpenEditorProject();
        await using var window = project.CreateAsyncLifetime();
        // GetUninitializedObject makes the copier without running its constructor, so none of its
        // dependencies have to be resolved.
        var root = new TableViewProfileRootTreeItem(new ProductId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), "Profile", 1,
            (ITableViewStructureCopier)RuntimeHelpers.GetUninitializedObject(typeof(TableViewStructureCopier)), false, false, false);
        var counters = new Factory<ITableViewGroupCountersProvider, ITableViewCountersViewModel>().Create(window,
            new Factory<ITableViewDataFromTreeItemExtractor>().Create(project).GetTableViewGroupCountersProvider(root));
        // A numeric mask ending in a dangling "+", which the checks below refuse.
        var broken = new TableViewPostSummationMask("{s0} +", ConstantList<InstanceId>.Empty, SummationKind.Numeric);
        // The localized name of double, expected inside the invalid-mask message for this numeric
        // mask.
        var numberName = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(double)).LocalizedName;
        (PostSummationMaskStatus, string) Check(TableViewPostSummationMask mask, bool unavailableElements = false)
        {
            // A new view model per call, so no status leaks between checks.
            var viewModel = new Factory<TableViewPostSummationMask, ITableViewCountersViewModel, ITableViewPostSummationParametersViewModel>()
                .Create(window, mask, counters);
            if (unavailableElements)
            {
                // Saving a text and a sum substring with the flag true is what leads the check to
                // report unavailable elements.
                viewModel.SaveMask(ConstantList.Create<IMaskSubstring>(new TextMaskSubstring("Total "), SumMaskSubstring.Create(mask.SummationKind)), true);
            }

            viewModel.CheckMaskCommand.Execute(null);
            return (viewModel.MaskStatus, viewModel.Error);
        }

        // Each refusal has its own message: unavailable elements for the saved mask, a missing sum
        // for "\"Total\"", and the invalid message naming the number type for the broken mask.
        Assert.Equal((PostSummationMaskStatus.Invalid, ImplementationStrings.MaskContainsUnavailableElements), Check(TableViewPostSummationMask.Empty, true));
        Assert.Equal((PostSummationMaskStatus.SumIsMissing, ImplementationStrings.SumElementIsMissing),
            Check(new TableViewPostSummationMask("\"Total\"", ConstantList<InstanceId>.Empty, SummationKind.Numeric)));
        Assert.Equal((PostSummationMaskStatus.Invalid, VisualizationStrings.PostSummationMaskIsInvalid(numberName)), Check(broken));

        // The provider is picked by its type name suffix, compared ordinally; Single requires
        // exactly one match.
        var provider = new Factory<IReadOnlyList<ITableViewColumnReflectionErrorProvider>>().Create(project)
            .Single(p => p.GetType().Name.EndsWith("IncorrectTypesInPostSummationMaskErrorProvider", StringComparison.Ordinal));
        // No constructor runs, so the only meaningful state is the two fields written in Validate.
        var column = (TableViewColumnReflectionTreeItem)RuntimeHelpers.GetUninitializedObject(typeof(TableViewColumnReflectionTreeItem));
        (bool, string) Validate(JoinType joinType, TableViewPostSummationMask mask)
        {
            // The returned ref writes the private field directly.
            JoinTypeOf(column) = joinType;
            PostSummationMaskOf(column) = new PostSummationMaskOfTreeItem(mask, column);
            return (provider.DoesTreeItemHaveError(column, out var error), error);
        }

        var valid = new TableViewPostSummationMask("{s0}", ConstantList<InstanceId>.Empty, SummationKind.Text);
        Assert.Equal((PostSummationMaskStatus.Valid, ""), Check(valid));
        // Sum with the valid mask passes. Count with the broken mask also passes. Sum with the
        // broken mask fails with the same message as the dialog's check.
        Assert.Equal([(false, ""), (false, ""), (true, VisualizationStrings.PostSummationMaskIsInvalid(numberName))],
            new[] { Validate(JoinType.Sum, valid), Validate(JoinType.Count, broken), Validate(JoinType.Sum, broken) });
    }

    /// <summary>
    /// The sorting order dialog's view model moves a column one place up or down, never past either end.
    /// </summary>
    [Fact]
    public void The_sorting_order_moves_a_column_one_place_but_not_past_either_end()
    {
        // Start order is A, B, C.
        var (first, second, third) = (new ColumnValue("A", NewId()), new ColumnValue("B", NewId()), new ColumnValue("C", NewId()));
        var viewModel = new SetColumnsSortingOrderViewModel([first, second, third]);

        // The first column cannot move up and the third cannot move down, while each can move the
        // other way.
        Assert.Equal([false, true, true, false], new[] { viewModel.MoveUpCurrentCustomEnumValue.CanExecute(first),
            viewModel.MoveDownCurrentCustomEnumValue.CanExecute(first), viewModel.MoveUpCurrentCustomEnumValue.CanExecute(third),
            viewModel.MoveDownCurrentCustomEnumValue.CanExecute(third) });
        // A, B, C becomes B, A, C after A moves down, then B, C, A after C moves up.
        viewModel.MoveDownCurrentCustomEnumValue.Execute(first);
        viewModel.MoveUpCurrentCustomEnumValue.Execute(third);

        Assert.Equal([second, third, first], viewModel.RangeValidValues);
    }

    /// <summary>
    /// The runtime binds to the private field by this exact name. A field that does not match
    /// throws MissingFieldException when the accessor is called.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Field, Name = "_joinType")]
    private static extern ref JoinType JoinTypeOf(TableViewColumnReflectionTreeItem item);

    [UnsafeAccessor(UnsafeAccessorKind.Field, Name = "_postSummationMask")]
    private static extern ref PostSummationMaskOfTreeItem PostSummationMaskOf(TableViewColumnReflectionTreeItem item);

    private static InstanceId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    /// <summary>
    /// All cleanup is left to the helper, which disposes the application and deletes its folder.
    /// </summary>
    public void Dispose() => _editor.Dispose();
}
