/*
 * Tests the custom option editor's view models at two levels. An enum values editor is checked on
 * its own, and the family and property view models are taken from an opened project. The project
 * tests share one pattern. OpenProject builds a project scope over the test's temp folder, and
 * CreateOption sends a create command for an option "Marks" with one text property "Mark" and
 * reads back its ids. After an edit, PropertyNameOnceChanged polls the repository until the stored
 * name is no longer "Mark". Option, Property and Family build in-memory family data that is given
 * straight to view models or pushed into the project's data cache.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.CustomOption.Editor.Resources;
using Eldeza.CustomOption.Editor.ViewModels;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.RepositoryCommands.Base;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CustomOption.Editor: editing a custom enum's possible values and the error its list shows; a chosen family's properties
/// listed by the project's family view model, a renamed one sent to the project's command bus.
/// </summary>
public sealed class CustomOptionEditorTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new class instance per test, so each test gets its own folder, which Dispose
    /// removes.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void EditingTheValuesTellsEmptyBeforeDuplicatedOnes()
    {
        // "A" and "a" differ only by case; the empty ErrorText just after construction shows that
        // the uniqueness check treats them as distinct.
        var a = new CustomEnumNewValue("A");
        var viewModel = new EditCustomEnumViewModel(new[] { a, new CustomEnumNewValue("a") });
        Assert.Equal(string.Empty, viewModel.ErrorText);

        // Adding appends an empty entry at index 2, which is what raises the empty-field error.
        viewModel.AddNewCustomEnumValue.Execute(null);
        Assert.Equal(Strings.EnumEmptyFieldError, viewModel.ErrorText);

        // Filling the new entry with "A" duplicates the first value, so the error switches to the
        // uniqueness one.
        viewModel.RangeValidValues[2].Value = "A";
        Assert.Equal(Strings.EnumFieldsUniqueError, viewModel.ErrorText);

        // Moving `a` down swaps it with "a". Removing it by reference then drops the original
        // object rather than the equal-valued new entry, leaving "a", "A" with no empty or
        // duplicate value, so the error clears.
        viewModel.MoveDownCurrentCustomEnumValue.Execute(a);
        viewModel.RemoveCurrentCustomEnumValue.Execute(a);
        Assert.Equal(new[] { "a", "A" }, viewModel.RangeValidValues.Select(v => v.Value));
        Assert.Equal(string.Empty, viewModel.ErrorText);
    }

    [Fact]
    public async Task A_chosen_family_lists_its_visible_properties_and_a_renamed_one_is_sent_to_the_project()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProject(application);
        var (optionId, propertyId) = await CreateOption(application, project);
        // The family pairs the created option's id with in-memory data: one editable property
        // carrying the real property id, and one hidden property "H". Single() below shows that
        // hidden properties are left out of the list.
        var family = new Family(optionId, Option(FamilyAccessibility.Appendable, true, Property(propertyId, PropertyEditMode.Editable),
            Property(new DataValueFieldId("H"), PropertyEditMode.Hidden)).Data);

        var viewModel = new Factory<IFamilyViewModel>().Create(project);
        viewModel.SelectedFamilyChanged(family);
        // The rename goes through the property's view model; the assertion then waits for the new
        // name in the repository.
        viewModel.Properties.Single().Name = "Width";

        Assert.Equal("Width", await PropertyNameOnceChanged(project, "Mark"));
    }

    [Fact]
    public async Task A_property_keeps_its_name_when_read_only_or_given_an_empty_one()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProject(application);
        var (familyId, propertyId) = await CreateOption(application, project);
        // The arguments are the property data, the owning family's id and a flag. The instance
        // built with false ignores a rename; the one built with true sends it.
        var factory = new Factory<IPropertyData, InstanceId, bool, IPropertyViewModel>();
        IPropertyViewModel readOnly = factory.Create(project, Property(propertyId, PropertyEditMode.Editable), familyId, false),
            editable = factory.Create(project, Property(propertyId, PropertyEditMode.Editable), familyId, true);

        readOnly.Name = "Width";
        // An empty name is refused too, so both names stay "Mark".
        editable.Name = "";
        Assert.Equal(("Mark", "Mark"), (readOnly.Name, editable.Name));

        editable.Name = "Height";
        Assert.Equal("Height", await PropertyNameOnceChanged(project, "Mark"));
    }

    [Fact]
    public async Task The_option_editor_lists_the_appendable_families_editable_first_and_selects_one_the_project_gains()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProject(application);
        var repositoryId = new Factory<IConcurrentServerRepository>().Create(project).RepositoryId;
        // Four families: a hidden one, an appendable non-editable one, an appendable editable one,
        // and one kept back to be added later.
        Family hidden = Option(FamilyAccessibility.Hidden, true), fixedOne = Option(FamilyAccessibility.Appendable, false),
            editable = Option(FamilyAccessibility.Appendable, true), added = Option(FamilyAccessibility.Appendable, false);
        var cache = new Factory<IConcurrentDataCacheInternal<IProjectFamilyFacadesData>>().Create(project);
        // Pushes the facade data into the project's cache directly instead of through the
        // repository; the returned entry is what UpdateData replaces later.
        var entry = cache.PushData(repositoryId, new ProjectFamilyFacadesData([hidden, fixedOne, editable]));

        var editor = new Factory<IConcurrentFamilyEditorViewModel>().Create(project);
        // The hidden family is left out, and the editable one comes first although it was pushed
        // after the fixed one; it is also the initial selection.
        Assert.Equal([editable, fixedOne], editor.Families.Cast<Family>());
        Assert.Same(editable, editor.SelectedOption);

        // Replacing the cached data with a list that gains `added` moves the selection to it. That
        // happens asynchronously, hence the poll before the final check.
        cache.UpdateData(entry, new ProjectFamilyFacadesData([hidden, fixedOne, editable, added]));
        await Poll.Whether(() => editor.SelectedOption == added);

        Assert.Same(added, editor.SelectedOption);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// The data folder has to exist before the project scope is created over it. The configuration
    /// and its location are registered as instances in the new project lifetime.
    /// </summary>
    private ValueTask<IAsyncNestedLifetime> OpenProject(StartedApplication application)
    {
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        return application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
    }

    // A user's option "Marks" with one text property "Mark", made through the project's command bus.
    private static async Task<(InstanceId, DataValueFieldId)> CreateOption(StartedApplication application, IAsyncNestedLifetime project)
    {
        // The string type's definition id comes from the application scope's schema and gives the
        // new property its text type.
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(application.Lifetime).GetTypeDefinition(typeof(string)).TypeDefinitionId;
        var created = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new CreateCustomOptionCommand("Marks", [new CreateCustomOptionPropertyData("Mark", text)])).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(created.TryGetOutput(out _));
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection(false);
        var option = Assert.Single(read.CustomFamilyDescriptions, description => description.Name == "Marks");
        // Returns the option's instance id and its only property's id; Assert.Single fails if the
        // command made zero or several.
        return (option.GetObjectReflection().Id, Assert.Single(option.Properties).PropertyId);
    }

    private static async Task<string> PropertyNameOnceChanged(IAsyncNestedLifetime project, string oldName)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Polls every 50 ms. At i == 600 (about 30 seconds) it returns whatever name it read, so a
        // change that never arrives fails the caller's assertion instead of looping forever.
        for (var i = 0; ; i++)
        {
            using (var read = repository.ReadConnection(false))
            {
                // Single throws if the option "Marks" is missing or duplicated, or if it does not
                // hold exactly one property.
                var name = read.CustomFamilyDescriptions.Single(description => description.Name == "Marks").Properties.Single().Name;
                if (name != oldName || i == 600)
                {
                    return name;
                }
            }

            await Task.Delay(50);
        }
    }

    /// <summary>
    /// Every call gets fresh random ids, so families built with equal arguments still differ. Only
    /// accessibility, editability and properties vary; the name is always "Option" and the type
    /// System.
    /// </summary>
    private static Family Option(FamilyAccessibility accessibility, bool isEditable, params IPropertyData[] properties) =>
        new(new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), new FamilyFacadeData("Option", false,
            accessibility, properties.ToConstantList(), new FamilyFacadeId(Guid.NewGuid()), isEditable, false, FamilyType.System));

    /// <summary>
    /// Non-hidden properties are named "Mark", the same name CreateOption gives the real property,
    /// so a view model over this data starts from the repository's current name.
    /// </summary>
    private static IPropertyData Property(DataValueFieldId id, PropertyEditMode editMode) =>
        new PropertyData(editMode == PropertyEditMode.Hidden ? "H" : "Mark", "", id, new StringTypeDefinition(), "", [], editMode, null);

    /// <summary>
    /// Adapts an id and facade data into a data cache entry. Being a record, it compares by value
    /// in Assert.Equal, while Assert.Same checks identity.
    /// </summary>
    private sealed record Family(InstanceId Id, IFamilyFacadeData Data) : IDataCacheEntry<IFamilyFacadeData>
    {
        public Type DataIfaceId => typeof(IFamilyFacadeData);

        public IFamilyFacadeData GetData() => Data;
    }
}
