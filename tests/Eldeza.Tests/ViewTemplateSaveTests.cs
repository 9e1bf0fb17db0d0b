/*
 * Opens a project with one view template, loads it through the repository commands client with
 * EditViewTemplateTests' helpers, and builds an edited copy with a new name, a renamed layout and
 * a new instance filter. The edited copy is sent as an update command, then reloaded through the
 * same client to check each edited value. The reload goes through the same path as the first load,
 * so the check covers both writing and reading back. Dispose removes the temporary data folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The view template editor's save (Eldeza.DwgViewLayoutTemplate.Visualization.Implementation's view model sends Eldeza.Editor.Basic.Events's update command): Eldeza.Editor.Basic.Reactors's update handler writes the
/// edited template into the template product, read back as the editor loads it.
/// </summary>
public sealed class ViewTemplateSaveTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_template_saved_through_the_command_bus_holds_the_edited_name_layout_name_and_filters()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The helper's second result is not needed here and is discarded.
        var (template, _) = await EditViewTemplateTests.AddTemplate(project, "Plans", "Front");
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var loaded = await EditViewTemplateTests.Load(client, template);
        // Single() requires the template to start with exactly one layout matcher.
        var matcher = loaded.OrderedMatchers.Single();
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
        // The null-forgiving operator hides a possible null; if the schema had no description for
        // the graphic model, the next line would throw.
        var graphics = schema.GetPredefinedFamilyDescription(typeof(ISpaceGraphicModel))!;
        // The test takes the family's first property, so that family must have at least one
        // property.
        var property = graphics.Properties.First().PropertyId;
        // The editor's tree as saved: the template and its layout renamed, and a new instance filter keeping the
        // instances with the graphic model's family whose property reads "D-*".
        var propertyFilter = new DwgViewTemplatePropertyFilter(null, property, "D-*", ConstantList<PropertyFilterCondition>.Empty,
            Optional<DwgViewTemplateInstanceFilter>.None);
        // The family filter holds the property filter as its only set member, so the saved family
        // filter must carry exactly one property filter.
        var familyFilter = new DwgViewTemplateFamilyFilter(null, graphics.FacadeId, FilterByFamilyCondition.Contains,
            new FamilyLocationInHierarchy(FamilyLocation.AnyLevel, 0), AbsenceFamilyLocation.Self, ConstantSet.Create(propertyFilter));
        // The matcher keeps its Id, layout instance id and kind, so the update lands on the
        // existing matcher while only its layout name changes, to "Side".
        var edited = new ViewDesignTemplate(template, "Sections", ConstantList.Create(new DwgViewTemplateGraphicalLayoutMatcher(matcher.Id,
            matcher.GraphicalLayoutInstanceId, "Side", matcher.GraphicalLayoutKind,
            ConstantList.Create(new DwgViewTemplateInstanceFilter(null, "Ducts", ConstantList.Create(familyFilter))))));

        // WaitAsync throws a TimeoutException if the command has not finished within 30 seconds,
        // instead of hanging the test run.
        var result = await client.ExecuteCommandAsync(new UpdateDwgViewTemplateCommand(template, edited)).WaitAsync(TimeSpan.FromSeconds(30));

        // A successful command result is one that yields an output.
        Assert.True(result.TryGetOutput(out _));
        var saved = await EditViewTemplateTests.Load(client, template);
        Assert.Equal("Sections", saved.TemplateName);
        var savedMatcher = Assert.Single(saved.OrderedMatchers.AsEnumerable());
        // Comparing tuples checks all three values in one assertion and reports them together when
        // it fails.
        Assert.Equal((matcher.Id, matcher.GraphicalLayoutInstanceId, "Side"), (savedMatcher.Id, savedMatcher.GraphicalLayoutInstanceId, savedMatcher.GraphicalLayoutInstanceName));
        var savedInstanceFilter = Assert.Single(savedMatcher.OrderedInstanceFilters.AsEnumerable());
        Assert.Equal("Ducts", savedInstanceFilter.Name);
        var savedFamilyFilter = Assert.Single(savedInstanceFilter.OrderedFamilyFilters.AsEnumerable());
        // The saved family filter must keep the graphic model's facade id and the Contains
        // condition it was built with.
        Assert.Equal((graphics.FacadeId, FilterByFamilyCondition.Contains), (savedFamilyFilter.FacadeId, savedFamilyFilter.Condition));
        var savedPropertyFilter = Assert.Single(savedFamilyFilter.DwgViewTemplatePropertyFilters.AsEnumerable());
        Assert.Equal((property, "D-*"), (savedPropertyFilter.FieldId, savedPropertyFilter.FormatString));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
