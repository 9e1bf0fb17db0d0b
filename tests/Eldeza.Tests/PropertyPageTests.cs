using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.PropertyPage.Gui;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 169, the property page's back end in an open project: a selected family of the model is described (through 095's
/// selected objects client and 219's property page controller) with a value provider per property, which reads the
/// property's value from the model and sends an edit that 205's handler writes to the family.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class PropertyPageTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_selected_family_s_property_is_shown_with_its_value_and_an_edit_is_written_to_the_family_in_the_model()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var familyId = default(FamilyId);
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var family = access.NewProduct().GetOrAddFamily<ISpecificationProject>();
            family.EditableFacade().SetProperty(f => f.Comment, "Old");
            familyId = family.Id;
        }, TransactionDescription.AddingProduct));
        var holder = new Factory<IConcurrentPropertyPageObjectDescriptionHolder>().Create(project);
        var described = new TaskCompletionSource<IPropertyDescription>(TaskCreationOptions.RunContinuationsAsynchronously);
        holder.ObjectDescriptionChanged += (_, e) =>
        {
            if (e.ObjectDescription.PropertyDescriptions.FirstOrDefault(p => p.DisplayName == "Comment") is { } comment)
            {
                described.TrySetResult(comment);
            }
        };

        await holder.CreateNewObjectDescriptionAsync(new HashSet<SelectionSetTuple> { new(ConstantSet.Create(familyId.AsUntyped())) });
        var property = await described.Task.WaitAsync(TimeSpan.FromSeconds(30));
        var shown = property.GetValue();
        property.SetValue("Supply fan");

        Assert.Equal("Old", shown);
        Assert.Equal("Supply fan", await ReadCommentAsync(repository, familyId, "Supply fan").WaitAsync(TimeSpan.FromSeconds(30)));
    }

    private static async Task<string?> ReadCommentAsync(IConcurrentRepository repository, FamilyId familyId, string expected)
    {
        string? value = null;
        while (value != expected)
        {
            await Task.Delay(50);
            repository.TryExecuteTransaction(access => value = access.GetPredefinedFamily(familyId).AsPredefined<ISpecificationProject>().Facade().Comment,
                TransactionDescription.Default);
        }
        return value;
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
