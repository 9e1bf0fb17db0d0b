/*
 * Tests for the families explorer. The first test adds a custom family with one text property and
 * polls the project's property info provider until it can name that property, then checks the
 * name, the value type and that an unknown property id is refused. The second test needs no
 * application: an allowability filter built from a builder allows only the families added to it.
 * The class is in the PipelineTests xUnit collection, so it does not run in parallel with other
 * classes in that collection.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.FamiliesExplorer: the names and value types the project's property info provider tells for the model's families (through Eldeza.ModelsRepository.DataCache.Implementation's
/// project families data), and which families a picker allows.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class FamiliesExplorerTests : IDisposable
{
    /// <summary>
    /// Unique temp folder per test instance, deleted in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_family_added_to_the_model_is_named_with_its_property_and_its_value_type_told_by_the_project_s_provider()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The type definition id for string, used as the new property's value type.
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(string)).TypeDefinitionId;
        FamilyFieldIdInHierarchy mark = null!;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var marks = access.NewCustomFamilyDescription("Marks");
            // The property's id in the hierarchy combines the family's facade, the new property
            // and a location at any level.
            mark = new FamilyFieldIdInHierarchy(marks.FacadeId, marks.AddPropertyDescription("Mark", text).PropertyId, new FamilyLocationInHierarchy(FamilyLocation.AnyLevel, 0));
        }, TransactionDescription.AddingProduct));
        var provider = new Factory<IConcurrentClientPropertyInfoProvider>().Create(project);

        string? name = null;
        // The provider gets family data asynchronously, so the call is retried until it returns
        // true.
        await Poll.Whether(() => provider.TryProvideName(mark, out name));

        // The name joins the family and property names and adds a mark for the location.
        Assert.Equal("Marks.Mark ⇑(∞)", name);
        Assert.True(provider.ValueInfoProvider.TryProvidePropertyValueType(mark, out var type));
        Assert.Equal(typeof(string), type);
        // A property id that the family does not have is not valid.
        Assert.False(provider.IsIdentifierValid(new FamilyFieldIdInHierarchy(mark.FacadeId, new DataValueFieldId("Other"), FamilyLocationInHierarchy.Self)));
    }

    [Fact]
    public void A_filter_allows_only_the_families_added_to_its_builder()
    {
        var (added, other) = (new FamilyFacadeId(Guid.NewGuid()), new FamilyFacadeId(Guid.NewGuid()));
        // The builder is emptied into the filter by MoveToFilter.
        var builder = new FamilyAllowabilityFilter.Builder();
        builder.AddFamily(added);

        var filter = builder.MoveToFilter();

        Assert.True(filter.IsFamilyAllowed(added));
        // A family that was never added to the builder is not allowed.
        Assert.False(filter.IsFamilyAllowed(other));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
