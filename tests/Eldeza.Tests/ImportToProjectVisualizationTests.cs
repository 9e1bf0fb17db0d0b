/*
 * Exercises the import-to-project view models with in-memory descriptions and small stubs. The
 * cases are the category tree and checking of imported objects, the IFC parameters' left-out types
 * and missing mapping profile, and the update-file dialog's reaction to an unreadable file. Also
 * covered are the systems export filter and the merging of saved exclusions. One test starts the
 * application and builds a project lifetime, to resolve the file selector and reimport strategy
 * requester from the container.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Cloning.Data;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.Functional;
using Eldeza.IfcImport.Primitives;
using Eldeza.Import.Commands;
using Eldeza.ImportToProject.Visualization;
using Eldeza.ImportToProject.Visualization.UserData;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductCategorization.Ui;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ImportToProject.Visualization: the imported objects selection, the IFC systems export filter, the repository file selector and the reimport strategy requester.
/// </summary>
public sealed class ImportToProjectVisualizationTests : IDisposable
{
    /// <summary>
    /// Only the project test creates this folder; the update-file test just builds a path inside
    /// it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void Imported_objects_stand_under_their_categories_and_the_checked_ones_are_handed_back()
    {
        var loose = new ImportedObjectDescription("Loose");
        var item10 = new ImportedObjectDescription("Item 10", new[] { new CategoryName("A"), new CategoryName("B") });
        var item2 = new ImportedObjectDescription("Item 2", new[] { new CategoryName("A"), new CategoryName("B") });
        var viewModel = new ImportedObjectsSelectionViewModel<ImportedObjectDescription>(
            "Import", ConstantList.Create(loose, item10, item2, new ImportedObjectDescription("C", new[] { new CategoryName("A") })));

        // "Loose" has no categories, so A is the one non-leaf root.
        var a = Assert.Single(viewModel.ImportedObjectsHierarchy, n => !n.IsLeaf);
        Assert.Equal(new[] { "A", "Loose" }, viewModel.ImportedObjectsHierarchy.Select(n => n.Name.Text));
        // C's only category is A, so it stands directly under A beside sub-category B.
        Assert.Equal(new[] { "B", "C" }, a.Items.Select(n => n.Name.Text));
        // "Item 2" is expected before "Item 10", although an ordinal comparison puts "Item 10"
        // first.
        Assert.Equal(new[] { "Item 2", "Item 10" }, a.Items[0].Items.Select(n => n.Name.Text));

        // Toggling with B selected checks both items under B.
        viewModel.SelectedItem = a.Items[0];
        viewModel.ToggleCommand.Execute(null);

        // The checked descriptions come back in input order (item10, item2), not in the tree's
        // order.
        Assert.Equal(new[] { item10, item2 }, viewModel.SelectedImportedObjectsDescriptions);
        // Null stands for the mixed state: two of the four objects are checked.
        Assert.Null(viewModel.AreAllItemsSelected);
    }

    [Fact]
    public void Selecting_all_checks_every_object_and_tells_once()
    {
        var viewModel = new ImportedObjectsSelectionViewModel<ImportedObjectDescription>(
            "Import", ConstantList.Create(new ImportedObjectDescription("X"), new ImportedObjectDescription("Y", new[] { new CategoryName("A") })));
        var told = 0;
        // Counts PropertyChanged events for any property, so the check below allows exactly one
        // event in total.
        viewModel.PropertyChanged += (_, _) => told++;

        viewModel.AreAllItemsSelected = true;

        Assert.True(viewModel.AreAllItemsSelected);
        // Both the loose X and the categorized Y are counted.
        Assert.Equal(2, viewModel.SelectedImportedObjectsDescriptions.Count());
        Assert.Equal(1, told);
    }

    [Fact]
    public void Ifc_import_types_left_out_before_start_unchecked_and_a_lost_profile_stays_chosen()
    {
        var slab = new ImportedObjectDescription("IfcSlab");
        // The product list passed in is empty, so this fresh id matches no offered profile.
        var lostProfile = new ProductId(new RepositoryObjectId(ModelId.Null, new ModelObjectId(Guid.NewGuid())));

        var viewModel = new IfcImportParametersViewModel(ConstantList.Create(new ImportedObjectDescription("IfcWall"), slab),
            ConstantList<ProductInfo>.Empty, new[] { "IfcSlab" }.ToConstantSet(), new Optional<ProductId>(lostProfile));

        // IfcSlab, named in the left-out set, starts unchecked, while IfcWall stays checked.
        Assert.Equal(new[] { slab }, viewModel.TypesSelection.NotSelectedImportedObjectsDescriptions);
        Assert.True(viewModel.IsMappingProfileMissing);
        // The missing profile stays the chosen one instead of being dropped.
        Assert.Equal(lostProfile, viewModel.SelectedMappingProfile.Id);
    }

    [Fact]
    public void A_chosen_ifc_file_that_cannot_be_read_keeps_the_update_from_confirming()
    {
        // The file need not exist: the stubs never touch the disk.
        Assert.True(IfcModelFilePath.TryCreate(Path.Combine(_dataFolder, "model.ifc"), out var path));
        var viewModel = new UpdateIfcModelFileViewModel(null!, "Walls", new FileSelector(path), new DeniedFileValidator());

        // Choosing runs the stub selector, then the stub validator, which reports AccessDenied.
        viewModel.ChooseFileCommand.Execute(null);

        Assert.Equal(CommonFileUtils.Resources.Strings.FileReadAccessDenied, viewModel.ErrorMessage);
        Assert.False(viewModel.IsOkEnabled);
        Assert.Contains("Walls", viewModel.WarningMessage);
    }

    [Fact]
    public void Unchecked_systems_and_the_no_system_entry_are_excluded_from_the_export()
    {
        var system = new ProductInfo(new ProductId(new RepositoryObjectId(ModelId.Null, new ModelObjectId(Guid.NewGuid()))), "Supply");
        var filter = new IfcSystemsExportFilterViewModel(ConstantList.Create(system));
        Assert.Equal(0, filter.GetExcludedSystems().Count);

        // ProductId.Empty is the no-system entry; only that entry is excluded, while Supply stays
        // in.
        filter.ApplyExcludedSystems(ExcludedSystemsToIfcExport.Create(new[] { ProductId.Empty.AsUntyped() }.ToConstantSet()));

        var excluded = filter.GetExcludedSystems();
        Assert.Equal(1, excluded.Count);
        Assert.True(excluded.Contains(ProductId.Empty.AsUntyped()));
        // The root holds two items: Supply and the no-system entry.
        Assert.Equal(2, filter.RootItem.Items.Count);
    }

    [Fact]
    public void Saved_exclusions_of_systems_not_listed_now_survive_a_new_selection()
    {
        InstanceId NewId() => new ProductId(new RepositoryObjectId(ModelId.Null, new ModelObjectId(Guid.NewGuid()))).AsUntyped();
        var (a, b, c) = (NewId(), NewId(), NewId());

        // Traced: saved {a, c}, now listed {a, b} with b unchecked. So a is cleared, b is
        // excluded, and c, not listed now, keeps its exclusion.
        var updated = ExcludedSystemsToIfcExport.Create(new[] { a, c }.ToConstantSet())
            .WithUpdatedSelection(new[] { a, b }.ToConstantSet(), new[] { b }.ToConstantSet());

        Assert.Equal(new[] { false, true, true }, new[] { a, b, c }.Select(updated.Contains));
    }

    [Fact]
    public async Task A_project_hands_out_the_file_selector_and_asks_no_reimport_strategy_without_a_deprecated_copy()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(
            ConstantList.Create<IRegistration>(
                new InstanceRegistration<IProjectLifetimeTag>(configuration),
                new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));

        // A conflicting "Unit" node with a non-conflicting "Fan" child; both use default ids.
        var root = new ImportedObjectRelationsTreeNodeWithConflicts(default, "Unit", ImportConflict.Exists);
        root.AddChild(new ImportedObjectRelationsTreeNodeWithConflicts(default, "Fan", ImportConflict.NotExists));

        Assert.NotNull(new Factory<IRepositoryFileSelector>().Create(project));
        // Assert.Same requires the very Empty instance, not just an equal map.
        Assert.Same(ReimportStrategyMap.Empty, new Factory<IReimportStrategyRequester>().Create(project).TryRequestReimportStrategyMap(ConstantList.Create(root)));
    }

    /// <summary>
    /// Always succeeds, handing back the path it was built with.
    /// </summary>
    private sealed class FileSelector(IfcModelFilePath path) : IIfcModelFileSelector
    {
        public bool TrySelectFile(out IfcModelFilePath filePath)
        {
            filePath = path;
            return true;
        }
    }

    /// <summary>
    /// Denies every path, whatever it is.
    /// </summary>
    private sealed class DeniedFileValidator : IIfcFilePathValidator
    {
        public IfcFileStatus Validate(IfcModelFilePath path) => IfcFileStatus.AccessDenied;
    }

    public void Dispose()
    {
        // The folder exists only after the project test has created it.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
