/*
 * Tests for the family selection windows' view models, each resolved from the project's factories
 * over the project's family facades. AddFamily writes a user family with one "Mark" text property,
 * and ProjectFacades polls the client repository until it lists the given families. The first test
 * checks the family filter's groups and selection, the second the guaranteed and all tabs and the
 * property callback, and the third the linked object hierarchy's options and move and remove
 * rules. The class is in the PipelineTests xUnit collection, so it does not run in parallel with
 * other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.FamilySelection;
using Eldeza.FamiliesExplorer.Resources;
using Eldeza.FamiliesExplorer.TreeItems;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Xceed.Wpf.Toolkit.SearchableSelectionTreeTabs;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.FamiliesExplorer's family selection as the program makes it: the family filter's selection (Eldeza.TableView.Visualization.Implementation's table view profile, Eldeza.IfcMapping.Visualization.Implementation's and
/// Eldeza.DwgViewLayoutTemplate.Visualization.Implementation's family rules through the family facade selector), the guaranteed-or-any selection of the formula editors
/// (Eldeza.PropertyPage.FormulaEditing, Eldeza.ExpressionEditor.Visualization) and the linked object property hierarchy (the hierarchy editor), over the project's families. The
/// windows are WPF: their view models are taken from the project's factories.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class FamilySelectionTests : IDisposable
{
    /// <summary>
    /// Unique temp folder per test instance, deleted in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_family_filter_s_selection_offers_the_project_s_families_in_the_explorer_s_groups_and_hands_the_chosen_family_on()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var marks = AddFamily(project, "Marks");
        var facades = await ProjectFacades(project, marks);

        // As Eldeza.TableView.Visualization.Implementation's "add family filter" asks for it, over the project's family facades.
        var viewModel = new Factory<IEnumerable<IFamilyFacadeData>, ISelectFamilyViewModel>().Create(project, facades);

        // The top-level items are category tree items, expected in the order System, Program,
        // User.
        var groups = viewModel.Families.Cast<FamilyCategoryTreeItem>().ToList();
        Assert.Equal(new[] { BuildInFamiliesCategories.System, BuildInFamiliesCategories.Program, BuildInFamiliesCategories.User }.Select(c => c.Name),
            groups.Select(group => group.Name.Text));
        // Eldeza.ProjectExplorer's explorer: system families under System, program families under Program, the user's own, IFC and
        // parametric graphic families under User; hidden families are not offered.
        var offered = groups.SelectMany(group => group.Items.Select(family => (Group: group.Name.Text, family.FamilyData))).ToList();
        // Each non-hidden facade is expected in the group that ExplorerGroup gives for its type;
        // both sides are sorted by Key, so order within a group does not matter.
        Assert.Equal(facades.Where(f => f.Accessibility != FamilyAccessibility.Hidden).Select(f => (ExplorerGroup(f.Type), f)).OrderBy(Key),
            offered.OrderBy(Key));
        // Hidden facades must exist, so the exclusion above is actually exercised.
        Assert.Contains(facades, f => f.Accessibility == FamilyAccessibility.Hidden);

        var family = offered.Single(pair => pair.FamilyData.FacadeId == marks).FamilyData;
        // Marks is a user family, so it sits in the third group.
        var item = groups[2].Items.Single(i => i.FamilyData == family);
        // Selecting the family's only property item selects the family itself.
        viewModel.SelectedItem = item.Items.Single();
        Assert.Same(family, viewModel.SelectedFamilyFacadeData);
        Assert.True(viewModel.IsSelectedItemEnabled);
    }

    [Fact]
    public async Task The_guaranteed_tab_offers_the_filter_s_families_the_other_every_family_and_a_property_hands_on_the_editor_s_callbacks()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var marks = AddFamily(project, "Marks");
        var other = AddFamily(project, "Other");
        var facades = await ProjectFacades(project, marks, other);
        var filter = new FamilyAllowabilityFilter.Builder();
        filter.AddFamily(marks);
        FamilyLocationInHierarchy? located = null;

        // As Eldeza.PropertyPage.FormulaEditing's and Eldeza.ExpressionEditor.Visualization's formula editors ask for it.
        var viewModel = (SelectGuaranteedOrAnyFamilyViewModel)new Factory<ISelectGuaranteedOrAnyFamilyViewModelFactory>().Create(project)
            .Create(() => facades, filter.MoveToFilter(), null!, location => located = location);

        // The first tab is the guaranteed one and the last is the all-families tab.
        var (guaranteed, all) = (viewModel.Tabs.First(), viewModel.Tabs.Last());
        List<FamilyTreeItem> Families(ISearchableSelectionTreeViewModel tab) => tab.Items.Cast<FamilyCategoryTreeItem>().SelectMany(c => c.Items).ToList();
        Assert.Equal((Strings.GuaranteedOptions, Strings.AllOptions), (guaranteed.Title, all.Title));
        // The filter allows only Marks, so Other appears only on the all-families tab.
        Assert.Equal(new[] { marks }, Families(guaranteed).Select(f => f.FamilyData.FacadeId));
        Assert.Equal(facades.Where(f => f.Accessibility != FamilyAccessibility.Hidden).Select(f => f.FacadeId).OrderBy(id => id.ToString()),
            Families(all).Select(f => f.FamilyData.FacadeId).OrderBy(id => id.ToString()));

        var property = Families(guaranteed).Single().Items.Single();
        viewModel.SelectedItem = property;
        // Invoking the property's handler reaches the editor's callback with the given location.
        property.AddPropertyWithFamilyLocation!(FamilyLocationInHierarchy.Self);
        Assert.Equal(FamilyLocationInHierarchy.Self, located);
    }

    [Fact]
    public async Task The_linked_object_hierarchy_offers_families_with_properties_to_pick_and_keeps_its_last_property_in_place()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var marks = AddFamily(project, "Marks");
        var family = (await ProjectFacades(project, marks)).Single(f => f.FacadeId == marks);
        // Three entries for the same property, so each position in the list can be checked.
        var chain = Enumerable.Range(0, 3).Select(_ => new PropertyInHierarchyData(family, family.Properties.Single(), FamilyLocationInHierarchy.Self)).ToList();

        // As the hierarchy editor asks for it.
        var viewModel = new Factory<IEnumerable<PropertyInHierarchyData>, IAddLinkedObjectPropertyViewModel>().Create(project, chain);

        var offered = viewModel.OptionsWithIdProperties.Cast<FamilyTreeItem>().ToList();
        Assert.Contains(offered, f => f.FamilyData.FacadeId == marks);
        // Each offered family is visible and has at least one property item.
        Assert.All(offered, f => Assert.True(f.FamilyData.Accessibility != FamilyAccessibility.Hidden && f.Items.Count > 0));
        // Selects the entry at the index and reports whether move up, move down and remove can
        // run.
        bool[] Allowed(int index)
        {
            viewModel.SelectedData = viewModel.PropertyDatas[index];
            return new[] { viewModel.MoveUpCommand, viewModel.MoveDownCommand, viewModel.RemoveCommand }.Select(c => c.CanExecute(null)).ToArray();
        }

        // The first entry cannot move up but can move down or be removed.
        Assert.Equal(new[] { false, true, true }, Allowed(0));
        // The middle entry cannot move down, which would move the last entry out of its place.
        Assert.Equal(new[] { true, false, true }, Allowed(1));
        // The last entry can neither move nor be removed.
        Assert.Equal(new[] { false, false, false }, Allowed(2));
        viewModel.SelectedData = chain[0];
        // Moving chain[0] down gives chain[1], chain[0], chain[2]; removing chain[0] then leaves
        // chain[1], chain[2].
        viewModel.MoveDownCommand.Execute(null);
        viewModel.RemoveCommand.Execute(null);
        Assert.Equal(new[] { chain[1], chain[2] }, viewModel.PropertyDatas);
        // The list passed in still has three entries after the edits.
        Assert.Equal(3, chain.Count);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// System and Program map to their own groups; every other family type maps to User.
    /// </summary>
    private static string ExplorerGroup(FamilyType type) => type switch
    {
        FamilyType.System => BuildInFamiliesCategories.System.Name,
        FamilyType.Program => BuildInFamiliesCategories.Program.Name,
        _ => BuildInFamiliesCategories.User.Name
    };

    /// <summary>
    /// Group name and facade id joined, used only as a sort key.
    /// </summary>
    private static string Key((string Group, IFamilyFacadeData FamilyData) pair) => pair.Group + "/" + pair.FamilyData.FacadeId;

    /// <summary>
    /// A user family with one text property, added to the model.
    /// </summary>
    private static FamilyFacadeId AddFamily(IAsyncNestedLifetime project, string name)
    {
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(string)).TypeDefinitionId;
        // Assigned inside the transaction lambda.
        FamilyFacadeId facadeId = default!;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var family = access.NewCustomFamilyDescription(name);
            family.AddPropertyDescription("Mark", text);
            facadeId = family.FacadeId;
        }, TransactionDescription.AddingProduct));
        return facadeId;
    }

    /// <summary>
    /// The project's family facades, as the client repository holds them once they list the given families.
    /// </summary>
    private static async Task<List<IFamilyFacadeData>> ProjectFacades(IAsyncNestedLifetime project, params FamilyFacadeId[] listed)
    {
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // Poll.Value retries until the lambda returns non-null; facades not yet loaded are
        // skipped, and null is returned until every listed id is present.
        return await Poll.Value(() =>
        {
            var facades = client.GetFamiliesData().Facades.Select(entry => entry.TryGetData(out var data) ? data : null).OfType<IFamilyFacadeData>().ToList();
            return listed.All(id => facades.Any(f => f.FacadeId == id)) ? facades : null;
        });
    }
}
