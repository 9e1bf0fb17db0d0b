/*
 * Checks the table view profile editor's property grid against the model. The test writes a
 * product whose specification family has Comment "Old". It forwards the description holder's
 * changes to the grid and asks the holder for a description of that product. It waits for the
 * Comment property to show on the grid, reads it, then sets a new value and polls the model until
 * the value is written. The collection attribute puts these tests in the same xUnit collection as
 * PipelineTests, so they do not run in parallel with them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.PropertyPage.Gui;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.TableView.Visualization.ViewModels;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// An editor's property grid (the table view profile editor's, resolved from the open project's container as the
/// editor takes it): the description of a model object handed to it is shown with the values read from the model,
/// the grid tells its view of the change, and a value edited on it is written to the model.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class PropertyGridViewModelsTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary data folder, named by a fresh GUID.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_property_grid_shows_the_edited_object_s_properties_and_writes_an_edit_to_the_model()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Assigned inside the transaction and used after it to read the family back.
        ProductId productId = default;
        FamilyId familyId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Fan", null);
            var family = product.GetOrAddFamily<ISpecificationProject>();
            family.EditableFacade().SetProperty(f => f.Comment, "Old");
            (productId, familyId) = (product.Id, family.Id);
        }, TransactionDescription.AddingProduct));
        var grid = new Factory<IConcurrentTableViewPropertyGridViewModel>().Create(project);
        // Records each property name the grid raises, to check that the grid reported its new
        // description.
        var changes = new List<string?>();
        ((INotifyPropertyChanged)grid).PropertyChanged += (_, e) => changes.Add(e.PropertyName);
        var descriptions = new Factory<IConcurrentPropertyPageObjectDescriptionHolder>().Create(project);
        // This handler must be attached before the description is requested; a description created
        // earlier would never reach the grid.
        descriptions.ObjectDescriptionChanged += (_, e) => grid.ObjectDescription = e.ObjectDescription;

        // The selection is one set holding the product's untyped id.
        await descriptions.CreateNewObjectDescriptionAsync(new HashSet<SelectionSetTuple> { new(ConstantSet.Create(productId.AsUntyped())) });
        // The description arrives apart from the awaited call, so the grid is polled for it.
        var comment = await Poll.Value(() => grid.ObjectDescription?.PropertyDescriptions.FirstOrDefault(p => p.DisplayName == "Comment"));
        // The value is read before the edit; it must still be the model's "Old".
        var shown = comment.GetValue();
        comment.SetValue("Supply fan");

        Assert.Equal("Old", shown);
        Assert.Contains(nameof(IConcurrentTableViewPropertyGridViewModel.ObjectDescription), changes);
        // Each poll reads the family in a new transaction and gives null until the model holds
        // "Supply fan", so polling goes on until the write lands.
        Assert.Equal("Supply fan", await Poll.Value(() =>
        {
            string? value = null;
            repository.TryExecuteTransaction(access => value = access.GetPredefinedFamily(familyId).AsPredefined<ISpecificationProject>().Facade().Comment,
                TransactionDescription.Default);
            return value == "Supply fan" ? value : null;
        }));
    }

    /// <summary>
    /// Removes the data folder the opened project used.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
