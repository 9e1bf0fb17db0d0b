using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Application;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.FamiliesExplorer;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ProductSelectionSet;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ProjectExplorer's import family entry on the product settings' repository tree: a family of the program's standard options
/// repository, which Eldeza.ServerUtils's loader lists as a program family in the client repository's families once the project is
/// open, stands under "not applied in the project" and offers the entry; the entry's command, answered by Eldeza.Editor.Basic.Reactors's
/// handler, imports the family into the project.
/// </summary>
public sealed class ImportFamilyEntryTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_program_family_not_applied_in_the_project_offers_the_import_entry_which_imports_it()
    {
        using var application = new StartedApplication(_dataFolder);
        var programOptions = Path.Combine(new Factory<IApplicationInformation>().Create(application.Lifetime).LocalAppDataFolder, "common", "ProgramOptions");
        Directory.CreateDirectory(programOptions);
        var projectFolder = Path.Combine(_dataFolder, "project");
        ProductId product = default;
        await using (var created = await application.OpenProject(projectFolder))
        {
            using (var options = new Factory<IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository>>().Create(created)
                .Create(created, Path.Combine(programOptions, "StandardProgramOptions.repository")))
            {
                Assert.True(options.TryExecuteTransaction(access => access.NewCustomFamilyDescription("Options"),
                    new TransactionInfo(TransactionDescription.Default, TransactionMode.Default)));
            }

            Assert.True(new Factory<IConcurrentRepository>().Create(created).TryExecuteTransaction(access => { product = access.NewProduct().Id; },
                TransactionDescription.AddingProduct));
        }

        // The project holding the component is opened again, with the program's options repository in place.
        var configuration = new ProjectConfiguration(true, projectFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));

        // The product settings window's view models, built with the registered opener's factories (the window itself
        // is WPF).
        await using var settingsLifetime = project.CreateAsyncLifetime();
        var selectedObjects = new Factory<IConcurrentSelectedObjectsClient>().Create(settingsLifetime);
        await selectedObjects.SetObjectToMonitorAsync(product.AsUntyped());
        var properties = new Factory<ProductId, IConcurrentSelectedObjectsClient, IConcurrentProductPropertiesViewModel>().Create(settingsLifetime, product, selectedObjects);
        var settings = new Factory<ProductId, IConcurrentProductPropertiesViewModel, IFamilyDataAccessibilityProvider, IConcurrentProductSettingsViewModel>()
            .Create(settingsLifetime, product, properties, new ComponentsFamilyDataAccessibilityProvider());
        FamilyTreeItem? family = null;
        await Poll.UntilRead(() => (family = NotApplied(settings)) is not null);

        var menu = settings.RepositoryFamilyContextMenuProvider;
        menu.Invalidate([family!]);
        Assert.Contains(Strings.ImportFamily, menu.ContextMenuItems.Select(item => item.Name));

        // The entry's step takes a WPF owner window, a type that cannot load here: followed through its code, it sends
        // Eldeza.Editor.Basic.Events's import program option command for the family's facade on the project's bus, as here.
        Assert.True(family!.FamilyDataCache.TryGetData(out var data));
        var imported = await Client(project).ExecuteCommandAsync(new ImportProgramOptionToProjectCommand(data.FacadeId));
        Assert.True(imported.TryGetOutput(out _));

        using (var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection())
        {
            Assert.Contains("Options", read.CustomFamilyDescriptions.Select(description => description.Name));
        }

        // Imported, the family is the project's own: it leaves "not applied in the project" and offers the entry no more.
        FamilyTreeItem? own = null;
        await Poll.UntilRead(() => NotApplied(settings) is null && (own = Families(settings).SingleOrDefault(item => item.Name.Text == "Options")) is not null);
        menu.Invalidate([own!]);
        Assert.DoesNotContain(Strings.ImportFamily, menu.ContextMenuItems.Select(item => item.Name));
    }

    private static FamilyTreeItem[] Families(IConcurrentProductSettingsViewModel settings) =>
        settings.RepositoryFamilyHierarchies.OfType<FamilyCategoryTreeItem>()
            .Concat(settings.RepositoryFamilyHierarchies.OfType<FamilyRootCategoryTreeItem>().SelectMany(root => root.Items).OfType<FamilyCategoryTreeItem>())
            .SelectMany(category => category.Items).OfType<FamilyTreeItem>().ToArray();

    /// <summary>
    /// The family named Options under the repository tree's "not applied in the project" category, if it stands there (the
    /// tree shows no empty category).
    /// </summary>
    private static FamilyTreeItem? NotApplied(IConcurrentProductSettingsViewModel settings) =>
        settings.RepositoryFamilyHierarchies.OfType<FamilyRootCategoryTreeItem>().SelectMany(root => root.Items).OfType<FamilyCategoryTreeItem>()
            .Where(category => category.Name.Text == BuildInFamiliesCategories.NotAppliedInTheProject.Name)
            .SelectMany(category => category.Items).OfType<FamilyTreeItem>().SingleOrDefault(family => family.Name.Text == "Options");

    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);
}
