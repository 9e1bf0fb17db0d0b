/*
 * Exports a model to IFC through the CAD export command, step by step, on a started host with an
 * open view drawing. An IFC mapping file in the user folder maps IfcDuctSegment to the "Ducts"
 * family. A model is built with a level construction as its root and a duct bound to it, and the
 * view's drawing is opened and pumped until the duct is drawn. The command and the exporter both
 * stop when WPF assemblies fail to load, so their steps are replayed: the instances query, the
 * parameters view model, the export command, then the external helper that writes and reads the
 * file. A second method checks that confirmed dialog choices are kept for each model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Implementation.Project;
using Eldeza.CadLongOperationProgress;
using Eldeza.CadPlatform;
using Eldeza.CadProjectDemo.Commands;
using Eldeza.CadProjectDemo.Commands.Ifc;
using Eldeza.CadViewDocuments;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.IfcImport.ExternalProcess;
using Eldeza.IfcImport.Primitives;
using Eldeza.Import.Commands;
using Eldeza.ImportToProject.Visualization;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's export to IFC command on the host's table, with Eldeza.ImportToProject.Visualization's export parameters view model: the dialog's parameters
/// for a model shown in an open view, the model's products exported with them (Eldeza.Import.CommandHandlers) and written to a file by the IFC
/// helper (Eldeza.IfcImportTool.Xbim5); then the choices the dialog keeps for each model in the project's user data.
/// </summary>
public sealed class ExportModelToIfcCadCommandTests : IDisposable
{
    /// <summary>
    /// There is one folder per test case, since xUnit creates a new instance for each.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_command_s_export_of_the_model_an_open_view_shows_writes_its_duct_on_its_level_with_the_dialog_s_parameters()
    {
        using var application = new StartedApplication(_dataFolder);
        // The mapping file goes into the application's local app data folder before the project
        // opens. It maps IfcDuctSegment to products of the "Ducts" family, which the duct in
        // ModelWithDuctOnLevel carries.
        var userFolder = new Factory<Eldeza.Application.IApplicationInformation>().Create(application.Lifetime).LocalAppDataFolder;
        Directory.CreateDirectory(userFolder);
        File.WriteAllText(Path.Combine(userFolder, "ifcMap.json"), """
            {"Mappings":{"IfcDuctSegment":[[{"FamilyName":"Ducts"}]]}}
            """);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var (model, viewId, duct) = await ModelWithDuctOnLevel(project, client);
        var host = application.Host;
        // Opens or creates View1.dwg for the model's view; a false return fails the test.
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        var documents = new Factory<IConcurrentReadOnlyDwgViewDocumentContainer>().Create(project);
        ObjectId drawn = default;
        // Polls up to 400 times at 50 ms each, about 20 seconds. Each pass runs the host's pending
        // context work, which the drawing needs in order to attach and draw the duct.
        for (var i = 0; i < 400 && drawn.IsNull; i++)
        {
            Thread.Sleep(50);
            host.ContextExecutor.RunPending();
            if (!documents.TryGetDocument(viewId, out var attached) || !attached.DwgViewDocumentObjectIdMap.TryGetObjectId(duct.AsUntyped(), out drawn))
            {
                // Resetting on any failed lookup keeps drawn null, so the loop goes on until both
                // the document and the duct's object id are found.
                drawn = default;
            }
        }

        Assert.False(drawn.IsNull);
        // The command must be registered once, in group ELDEZA_COMMON, as a modal command of
        // Autonomous type.
        var typed = Assert.IsType<ModalCadCommand>(Assert.Single(host.CadCommandManager.Commands, c => (c.Group, c.Name) == ("ELDEZA_COMMON", "ELDEZA_EXPORT_TO_IFC")));
        Assert.Equal(ModalCadCommandType.Autonomous, typed.Type);
        // The command's body names WPF's message box types, which do not load here: it stops before its first step.
        var command = new Factory<IReadOnlyCollection<IConcurrentProjectCadCommandProvider>>().Create(project)
            .Single(p => p.CommandDescription.Name == "ELDEZA_EXPORT_TO_IFC").ProjectCommand;
        // Record.ExceptionAsync captures the failure instead of throwing. The exception must be a
        // FileNotFoundException naming PresentationFramework.
        var stop = await Record.ExceptionAsync(() => application.RunCommand(async provider => await command.InvokeAsync(provider, document)));
        Assert.Contains("PresentationFramework", Assert.IsType<FileNotFoundException>(stop).Message);

        // Its steps, as it takes them: the view's model, its instances, the dialog's view model made with the visible
        // objects selector of the open drawing (no system, no profile here), and the parameters it gives.
        Assert.True(documents.TryGetDocument(document.Database.Id, out var viewDocument));
        Assert.Equal(model.ModelId, viewDocument.ViewId.ModelId);
        Assert.True((await client.ExecuteCommandAsync(new GetProductInstancesToExportCommand(model.ModelId))).TryGetOutput(out var toExport));
        IfcExportParameters parameters = null!;
        await application.RunCommand(provider =>
        {
            using var dialog = project.CreateLifetime();
            // The dialog lifetime is disposed when the callback ends. Running inside RunCommand
            // supplies the provider that the visible-objects selector needs for the open drawing.
            var viewModel = new Factory<IFactory<ProductInstancesToExport, ConstantList<ProductInfo>, IfcMappingProfilesByVersion, IVisibleProductInstancesSelector,
                IConcurrentIfcExportParametersViewModel>>().Create(project).Create(dialog, toExport!, ConstantList<ProductInfo>.Empty,
                IfcMappingProfilesByVersion.Empty, new VisibleProductInstancesSelector(provider, document));
            // Selecting the visible objects must leave exactly one checked item: the drawn duct.
            viewModel.ElementsFilter.SelectVisibleCommand.Execute(null);
            Assert.Equal(duct.AsUntyped(), Assert.Single(viewModel.ElementsFilter.RootItem.Items, item => item.IsChecked).Id);
            // This call also saves the choices for the model, which the second test relies on.
            parameters = viewModel.GetExportParametersAndSave();
            return Task.CompletedTask;
        });

        // With nothing changed, the parameters are IFC4, no excluded objects and no profile.
        Assert.Equal((IfcVersion.Ifc4, 0, false), (parameters.IfcVersion, parameters.ExcludedObjects.Count, parameters.ProfileSelection.HasValue));
        IfcProjectDataTransferObject exported;
        // The progress reporter is disposed once the export command has finished.
        using (var progress = new CadIfcExportProgressReporter(new Factory<IConcurrentCadProgressTracker>().Create(project)))
        {
            // Waits at most 60 seconds; on failure, the command's errors are joined into the
            // assertion message.
            Assert.True((await client.ExecuteCommandAsync(new ExportProductToIfcCommand(model.ModelId, parameters, progress)).WaitAsync(TimeSpan.FromSeconds(60)))
                .TryGetFallibleCommandOutput(out var errors, out exported), string.Join("; ", errors));
        }

        // Eldeza.IfcImport.ExternalProcess's exporter, as the command makes it for the chosen file, runs its helper through WPF's message box types
        // too: here the helper is run with Eldeza.IfcImport.ExternalProcess's arguments as IfcExportTests runs it.
        var file = Path.Combine(_dataFolder, "model.ifc");
        using (var scoped = project.CreateLifetime())
        {
            // The exporter is created in a scoped lifetime for the target file and released with
            // it.
            var exporter = new Factory<IFactory<string, IIfcExternalProcessProductExporter>>().Create(project).Create(scoped, file);
            // Saving through the exporter fails on the same WPF assembly load as the command did.
            var refused = await Record.ExceptionAsync(() => exporter.SaveProducts(exported!, CancellationToken.None));
            Assert.Contains("PresentationFramework", Assert.IsType<FileNotFoundException>(refused).Message);
        }

        // Writes the exported products to the file through the helper, then reads the file back
        // with ExtractProducts.
        Assert.Equal(IfcDataExtractResult.Done, (await IfcExportTests.RunHelper(_dataFolder, "SaveProducts", file, exported!)).ImportIfcDataExtractResult);
        var answer = Assert.IsType<IfcProjectDataTransferObject>((await IfcExportTests.RunHelper(_dataFolder, "ExtractProducts", file, null)).Data);
        var objects = answer.ObjectInstances.ToList();
        // FindIndex gives -1 when a class is absent; the assertion message then lists every object
        // read back.
        var ductIndex = objects.FindIndex(o => o.IfcObjectClass.Name == "IfcDuctSegment");
        var storeyIndex = objects.FindIndex(o => o.IfcObjectClass.Name == "IfcBuildingStorey");
        Assert.True(ductIndex >= 0 && storeyIndex >= 0, string.Join(" | ", objects.Select(o => $"{o.IfcObjectClass.Name} {o.InstanceName}")));
        // ContainedInRelations is indexed like ObjectInstances, so the duct, named after its
        // product, must sit in the storey.
        Assert.Equal(("Supply duct", storeyIndex), (objects[ductIndex].InstanceName, answer.ContainedInRelations[ductIndex]));
        // The storey's level label carries the construction name given in ModelWithDuctOnLevel.
        Assert.Contains("Ground floor", objects[storeyIndex].Level!.Label);
        // Closing the drawing must succeed before the application is disposed.
        Assert.True(host.DocManager.Close(document));
    }

    [Fact]
    public async Task A_model_s_dialog_opens_with_the_choices_last_confirmed_for_it_and_another_model_s_without_them()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // Two models, each holding one instance of the same Fan product.
        var models = new ProductId[2];
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var fan = access.NewNamedProduct("Fan", null);
            for (var index = 0; index < models.Length; index++)
            {
                var model = access.NewNamedProduct("Model " + index, null);
                model.NewProductInstance(fan);
                models[index] = model.Id;
            }
        }, TransactionDescription.AddingProduct));
        // This factory takes no visible-objects selector, so no open drawing is needed.
        var factory = new Factory<IFactory<ProductInstancesToExport, ConstantList<ProductInfo>, IfcMappingProfilesByVersion,
            IConcurrentIfcExportParametersViewModel>>().Create(project);
        // All three view models live in this one lifetime, disposed when the method ends.
        using var dialogs = project.CreateLifetime();
        async Task<IConcurrentIfcExportParametersViewModel> Dialog(ProductId model)
        {
            Assert.True((await client.ExecuteCommandAsync(new GetProductInstancesToExportCommand(model.ModelId))).TryGetOutput(out var toExport));
            return factory.Create(dialogs, toExport!, ConstantList<ProductInfo>.Empty, IfcMappingProfilesByVersion.Empty);
        }

        // The first dialog unchecks the Fan and picks IFC 2x3, then confirms, which saves the
        // choices for models[0].
        var first = await Dialog(models[0]);
        var fan = Assert.Single(first.ElementsFilter.RootItem.Items);
        fan.IsChecked = false;
        first.SelectedIfcVersion = IfcVersion.Ifc2x3;
        var confirmed = first.GetExportParametersAndSave();
        var again = await Dialog(models[0]);
        var other = await Dialog(models[1]);

        // The confirmed parameters carry the chosen version and exclude the unchecked Fan.
        Assert.Equal((IfcVersion.Ifc2x3, true), (confirmed.IfcVersion, confirmed.ExcludedObjects.Contains(fan.Id)));
        // Reopening for the same model restores both the version and the unchecked item.
        Assert.Equal((IfcVersion.Ifc2x3, false), (again.SelectedIfcVersion, Assert.Single(again.ElementsFilter.RootItem.Items).IsChecked));
        // The other model's dialog keeps the defaults: IFC4 with the item checked.
        Assert.Equal((IfcVersion.Ifc4, true), (other.SelectedIfcVersion, Assert.Single(other.ElementsFilter.RootItem.Items).IsChecked));
    }

    public void Dispose()
    {
        // A folder that was never created is skipped.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A model with a space view, on a level construction as its root, holding a duct of the "Ducts" family bound to the level.
    /// </summary>
    private static async Task<(ProductId Model, ViewId View, ProductInstanceId Duct)> ModelWithDuctOnLevel(IAsyncNestedLifetime project,
        IConcurrentRepositoryCommandsClient client)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Creates the "Ground floor" level through its command; the assertion requires the command
        // to succeed and return the level.
        Assert.True((await client.ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Ground floor", "1")))
            .TryGetFallibleCommandOutput(out _, out var level));
        (ProductId Model, ViewId View, ProductInstanceId Duct) created = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var model = access.NewNamedProduct("Supply", null);
            // The model needs the space graphic family before a space view is added to it.
            model.AddFamilyOrThrow<ISpaceGraphicModel>();
            created.View = ViewEntitiesPasteTests.NewSpaceView(model, "View1").Id;
            created.Model = model.Id;
        }, TransactionDescription.AddingProduct));
        // Inserts the level as the model's root construction with no transformation; the returned
        // root is what the duct binds to.
        Assert.True((await client.ExecuteCommandAsync(new InsertRootConstructionCommand(created.Model.ModelId, level, TransformationMatrix.Identity)))
            .TryGetFallibleCommandOutput(out _, out var root));
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var ductProduct = access.NewNamedProduct("Supply duct", null);
            ductProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            // The custom "Ducts" family is what the mapping file matches to IfcDuctSegment.
            Assert.True(ductProduct.TryAddFamily(access.NewCustomFamilyDescription("Ducts").AsReadOnly(), out _));
            Assert.True(access.TryGetProduct(created.Model.ModelId, out var model));
            var instance = model.NewProductInstance(ductProduct);
            // Binds the instance to the inserted root construction, not to the level's own id.
            // That binding is what places it in the storey on export.
            instance.GetTransientFamilyEvenIfNotAttached<IConstructionBinding>().EditableFacade().SetProperty(binding => binding.ConstructionId, root);
            created.Duct = instance.Id;
        }, TransactionDescription.AddingProduct));
        return created;
    }
}
