/*
 * Two xunit tests exercise the import mask editor view model. The first builds a mask by inserting
 * the mask's dependency and answering the editor's update request with typed pieces. It then saves
 * a profile holding that mask through the command bus, imports the shipped duct file into a fresh
 * product and reads the mark the import wrote. The second checks that a piece naming a foreign
 * dependency invalidates the mask, and that a mask of two dependencies turns editing off. Each
 * test starts its own application over the instance's temporary data folder, which Dispose
 * deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Functional;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcMapping;
using Eldeza.IfcMapping.Commands;
using Eldeza.IfcMapping.Visualization;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.Import.Commands;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.IfcMapping.Visualization.Implementation's import mask editor (its view model, as the mask window drives it: the window hands the mask's pieces over when
/// the check asks for them) edits the import mask of a mapping profile's property rule; the profile saved through the
/// command bus (Eldeza.IfcMapping.CommandHandlers) is the one an IFC import (Eldeza.Import.CommandHandlers, with the helper Eldeza.IfcImportTool.Xbim5's answer) maps the duct's properties by.
/// </summary>
public sealed class IfcImportMaskEditingTests : IDisposable
{
    /// <summary>
    /// xunit creates a new instance for each test, so each test gets its own GUID-named folder
    /// under the temp path and the two tests never share data.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_mask_edited_in_the_editor_names_the_imported_duct_through_the_profile_the_import_takes()
    {
        // The helper's answer is produced before the application starts and is handed unchanged to
        // the import command as the model's product data.
        var dto = await ExtractProducts();
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<Eldeza.ModelsRepository.IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(string));
        // Both are assigned inside the transaction lambda, so they hold real ids only once
        // TryExecuteTransaction has returned true.
        FamilyFieldId mark = default;
        ProductId destination = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var marks = access.NewCustomFamilyDescription("Marks");
            // The field id pairs the new family's facade with its string property; the rule writes
            // into this field and the final read looks it up by PropertyId.
            mark = new FamilyFieldId(marks.FacadeId, marks.AddPropertyDescription("Mark", text.TypeDefinitionId).PropertyId);
            destination = access.NewProduct().Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));

        // The rule's mask as its tree item gives it to the editor: no text, the IFC property as its one dependency.
        var dependency = new IfcMappingImportMaskDependency("Pset_Test", "Reference", text.TypeDefinitionId);
        // The editor starts from an empty mask text whose only dependency is the IFC property,
        // with the string type definition as the target type.
        var editor = new Factory<IfcImportMaskEditorContext, IIfcImportMaskEditorViewModel>().Create(project,
            new IfcImportMaskEditorContext(new IfcMappingPropertyImportMask(string.Empty, ConstantList.Create(dependency)), text));
        var typed = new List<IIfcMaskSubstring> { new IfcMaskTextSubstring("StringReplace(") };
        // Running the dependency's insert command raises DependencyInserted, which appends the
        // dependency piece and the closing text, so typed holds three pieces in order.
        editor.DependencyInserted += (_, substring) => typed.AddRange([substring, new IfcMaskTextSubstring(", 'D-', 'Duct ')")]);
        // The editor only receives pieces when it asks during the check, so the insert must run
        // first or the check would see only the opening text.
        editor.MaskUpdateRequested += (_, _) => editor.UpdateMask(typed.ToConstantList(), false);
        editor.Dependencies[0].InsertCommand.Execute(null);
        editor.CheckMaskCommand.Execute(null);
        // The dependency piece is written as {0}, its index in the mask's dependency list, between
        // the typed text pieces.
        Assert.Equal("StringReplace({0}, 'D-', 'Duct ')", editor.CurrentMask.Mask);
        // Error is passed as the assertion message, so a failing check shows the editor's reason.
        Assert.True(editor.IsMaskValid, editor.Error);

        // The rule takes the property "Reference" of "Pset_Test", the same property the dependency
        // names, and writes the mask's result into the mark field.
        var profileId = await SaveProfile(client, new IfcMappingPropertyImportTranslationRule(null, mark, new IfcPropertyName("Reference"),
            text.TypeDefinitionId, "Pset_Test", editor.CurrentMask));
        // The duct file is read from TestFiles beside the test assembly.
        Assert.True(IfcModelFilePath.TryCreate(Path.Combine(AppContext.BaseDirectory, "TestFiles", "duct.ifc"), out var file));
        // WaitAsync throws a TimeoutException after 60 seconds, so a stuck import fails the test
        // instead of hanging it.
        var imported = await client.ExecuteCommandAsync(new CreateProductFromIfcModelCommand(destination,
            new ImportIfcModelInfo(file, dto, new IfcImportParameters(ConstantSet<string>.Empty, profileId)),
            Optional<IfcModelConstructionRootSource>.None, Optional<ProductInstanceId>.None)).WaitAsync(TimeSpan.FromSeconds(60));

        // On failure the command's errors are joined with semicolons into the assertion message.
        Assert.True(imported.TryGetFallibleCommandOutput(out var errors, out _), string.Join("; ", errors));
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(destination, out var destinationProduct));
        // The import nests exactly one instance, the model, under the destination, and the
        // imported products are that model's nested instances.
        var model = Assert.Single(destinationProduct.NestedInstances).Product;
        // Only families named "Marks" carry the mark; if the duct's Reference were "D-1",
        // StringReplace would turn it into "Duct 1".
        var names = model.NestedInstances.SelectMany(instance => instance.AsFamilyComposition().Families)
            .Where(family => family.FamilyDescription.Name == "Marks").Select(family => family.GetProperty(mark.PropertyId!).Evaluate().Value);
        // Assert.Single also proves that exactly one imported instance received a Marks family.
        Assert.Equal("Duct 1", Assert.Single(names));
    }

    [Fact]
    public async Task The_editor_refuses_another_dependency_and_edits_nothing_for_a_mask_of_several_dependencies()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(string));
        var dependency = new IfcMappingImportMaskDependency("Pset_Test", "Reference", text.TypeDefinitionId);
        var width = new IfcMappingImportMaskDependency("Pset_Test", "Width", text.TypeDefinitionId);
        // Every editor built here starts from the mask text "{0}" over the given dependencies.
        IIfcImportMaskEditorViewModel Editor(params IfcMappingImportMaskDependency[] dependencies) =>
            new Factory<IfcImportMaskEditorContext, IIfcImportMaskEditorViewModel>().Create(project,
                new IfcImportMaskEditorContext(new IfcMappingPropertyImportMask("{0}", dependencies.ToConstantList()), text));

        // A piece naming a dependency other than the mask's makes the mask invalid, whatever it compiles to.
        var editor = Editor(dependency);
        // The only dependency of the mask is Reference, so a piece naming Width does not belong to
        // it.
        editor.MaskUpdateRequested += (_, _) => editor.UpdateMask(ConstantList.Create<IIfcMaskSubstring>(
            new IfcMaskDependencySubstring(IfcImportMaskDependency.Create(width))), false);
        editor.CheckMaskCommand.Execute(null);
        Assert.False(editor.IsMaskValid);
        Assert.Equal(Strings.IfcImportMaskContainsInvalidDependency, editor.Error);

        // Two dependencies: the editor only shows the mask, with its error, and offers the first dependency alone.
        var several = Editor(dependency, width);
        // With two dependencies, editing is off, the check cannot run, the error is preset, and
        // only the first dependency is offered for insertion.
        Assert.False(several.IsEditingSupported);
        Assert.False(several.CheckMaskCommand.CanExecute(null));
        Assert.Equal(Strings.IfcImportMaskUnsupportedDependencies, several.Error);
        Assert.Equal(1, several.Dependencies.Count);
    }

    /// <summary>
    /// A profile made and saved as the profile editor saves it: one IFC4 class rule for duct segments holding the property rule.
    /// </summary>
    private static async Task<ProductId> SaveProfile(IConcurrentRepositoryCommandsClient client, IfcMappingPropertyImportTranslationRule rule)
    {
        // The create command's output is the new profile's id; the assertion fails if the command
        // returned no output.
        Assert.True((await client.ExecuteCommandAsync(new CreateIfcMappingProfileCommand("Profile")).WaitAsync(TimeSpan.FromSeconds(30))).TryGetOutput(out var id));
        var segment = new IfcObjectClass("IfcDuctSegment");
        // The instance rule maps IfcDuctSegment with no export rules and the single import rule
        // under test.
        var instances = new IfcMappingInstanceTranslationRule(null, segment,
            ConstantDictionary<FamilyFieldId, IIfcMappingPropertyExportTranslationRule>.Empty, ConstantList.Create<IIfcMappingPropertyImportTranslationRule>(rule));
        // The class rule's id is built from fresh GUIDs, so it is unique for each saved profile;
        // its filter list is empty.
        var classes = new IfcMappingClassTranslationRule(new IfcMappingClassTranslationRuleId(new FamilyId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())))), "Ducts", segment,
            instances, ConstantList<IIfcMappingInstanceFilter>.Empty, 0);
        var profiles = ConstantDictionary.CreateBuilder<IfcVersion, IfcMappingProfile>(1);
        profiles.Add(IfcVersion.Ifc4, new IfcMappingProfile(ConstantList.Create<IIfcMappingClassTranslationRule>(classes)));
        // The update's result is not inspected; awaiting it with a timeout only ensures the
        // profile is saved before the import reads it.
        await client.ExecuteCommandAsync(new UpdateIfcMappingProfileCommand(id, new IfcMappingData(id, "Profile", profiles.MoveToConstant(), ConstantList<string>.Empty)))
            .WaitAsync(TimeSpan.FromSeconds(30));
        return id;
    }

    /// <summary>
    /// The helper's answer to ExtractProducts for the shipped duct file, read as Eldeza.IfcImport.ExternalProcess reads it (see IfcExportTests.RunHelper).
    /// </summary>
    private async Task<IfcProjectDataTransferObject> ExtractProducts() => Assert.IsType<IfcProjectDataTransferObject>((await IfcExportTests.RunHelper(
        _dataFolder, "ExtractProducts", Path.Combine(AppContext.BaseDirectory, "TestFiles", "duct.ifc"), null)).Data);

    public void Dispose()
    {
        // The folder may not exist when a test fails before the application creates it.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
