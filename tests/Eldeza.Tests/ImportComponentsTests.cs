/*
 * Works through two projects in one started application. The source project gets a product named
 * Damper and exports it into a new external repository file. The destination project opens that
 * file for read, lists its components and picks Damper. It asks the reimport strategy provider for
 * a map, imports with that map, and finally checks that a product named Damper exists.
 * NewModelProduct, Client and Output come from the statically imported project command helpers.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadCommands.Common;
using Eldeza.Cloning.Data;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events;
using Eldeza.Editor.Basic.Events.ProjectExport;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.Functional;
using Eldeza.GraphicSymbol;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's import components command (ELDEZA_IMPORTTOREPO): its method names WPF's message box types, so it does not load
/// here; followed through its code, its steps are sent on the project's bus (the repository file opened, its components
/// listed, the one its selection window would give checked for import conflicts by Eldeza.CadCommands.Common's strategy map provider and Eldeza.Editor.Basic.Reactors's
/// check handler, then imported by Eldeza.Editor.Basic.Reactors's import handler) and the component read back.
/// </summary>
public sealed class ImportComponentsTests : IDisposable
{
    /// <summary>
    /// A fresh folder per test instance, holding both projects and the library file.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_component_of_another_project_picked_for_import_is_checked_for_conflicts_and_imported()
    {
        using var application = new StartedApplication(_dataFolder);
        // The library file sits under the data folder, so Dispose removes it along with the
        // projects.
        var sourceFile = Path.Combine(_dataFolder, "library", "Library.repository");
        // The source project is closed at the end of this block, before the destination opens.
        await using (var source = await application.OpenProject(Path.Combine(_dataFolder, "source")))
        {
            var damper = NewModelProduct(source, "Damper");
            ProductId damperId;
            // Reads the created product back to get the product id the export command needs.
            using (var sourceRead = new Factory<IConcurrentRepository>().Create(source).ReadConnection())
            {
                Assert.True(sourceRead.TryGetProduct(damper, out var damperProduct));
                damperId = damperProduct.Id;
            }

            // A child lifetime is passed to the create command and disposed at the end of the
            // block.
            using var exportLifetime = source.CreateLifetime();
            var created = await Client(source).ExecuteCommandAsync(new CreateNewExternalRepositoryCommand(exportLifetime, sourceFile));
            Assert.True(created.TryGetOutput(out var createdOutput));
            // TryGetData gives the created library; the second out value is not used.
            Assert.True(createdOutput.TryGetData(out var library, out _));
            var exported = await Client(source).ExecuteCommandAsync(new ExportProductRepositoryCommand(library, damperId));
            // Success is not enough: the export must also report no errors.
            Assert.True(exported.TryGetOutput(out var exportedOutput) && exportedOutput.IsSuccessWithoutErrors());
        }

        await using var project = await application.OpenProject(Path.Combine(_dataFolder, "destination"));
        var client = Client(project);
        // The file is opened for read under a child lifetime of the destination project.
        using var importLifetime = project.CreateLifetime();
        var opened = await client.ExecuteCommandAsync(new OpenExistingExternalRepositoryForReadCommand(importLifetime, sourceFile));
        Assert.True(opened.TryGetOutput(out var openedOutput));
        Assert.True(openedOutput.TryGetData(out var descriptor, out _));
        var listed = await client.ExecuteCommandAsync(new GetComponentsFromImportedProjectCommand(descriptor));
        Assert.True(listed.TryGetOutput(out var components));
        // Picks the id of the single component named Damper, as the selection window would give
        // it.
        var picked = ConstantList.Create(components.Single(component => component.Name == "Damper").Id);

        // Filled in by the delegate passed to RunCommand below.
        Fallible<Optional<ReimportStrategyMap>> strategy = default;
        // The provider runs inside application.RunCommand, and its Fallible result is captured in
        // strategy.
        await application.RunCommand(async _ => strategy = await new Factory<IReimportStrategyMapProvider>().Create(project).ProvideAsync(descriptor, picked));
        // A failed result fails the test with its error as the message.
        Assert.True(strategy.TryGetValue(out var map, out var error), error);
        // The map must be present, since map.Value is passed to the import.
        Assert.True(map.HasValue);
        // Default graphic symbol skip parameters; Output takes the command's result.
        Output(await client.ExecuteCommandAsync(new ImportComponentsToProjectCommand(picked, descriptor, new GraphicSymbolSkipParameters(), map.Value)));

        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        // The names of all products in the destination must include Damper.
        Assert.Contains("Damper", read.GetProducts().Select(product => product.GetProductName()));
    }

    /// <summary>
    /// Removes the data folder holding both projects and the library file.
    /// </summary>
    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);
}
