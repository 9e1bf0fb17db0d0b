using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Eldeza.CommonValueObjects;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.PropertyPage;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PropertyPage;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 169, the property page's back end in an open project: the data cache's data of a selected family is described with a
/// value provider per property, which reads the property's value and sends an edit that 205's handler writes to the family.
/// </summary>
public sealed class PropertyPageTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_selected_family_s_property_is_shown_with_its_value_and_an_edit_is_written_to_the_family_in_the_model()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var familyId = default(FamilyId);
        Assert.True(repository.TryExecuteTransaction(access => familyId = access.NewProduct().GetOrAddFamily<ISpecificationProject>().Id, TransactionDescription.AddingProduct));
        var id = familyId.AsUntyped();
        var comment = new PropertyDescriptionData(new DataValueFieldId("Comment"), "Comment", "Specification", "", "Old", typeof(string), null, false, true, false,
            false, false, "", PropertyEvaluationState.Constant, null, new RangeValues(Array.Empty<CustomEnumValue>(), false));
        var family = new Factory<IConcurrentDataCacheInternal<IFamilyDescriptionData>>().Create(project)
            .PushData(id, new FamilyDescriptionData(new FamilyFacadeId(Guid.NewGuid()), new[] { comment }, new[] { familyId }));
        var selection = new HashSet<SelectionSetTuple> { new(ConstantSet.Create(id)) };

        var description = new Factory<IFamilyDescriptionBuilder>().Create(project)
            .Build(new SelectedObjectsDescriptionData(selection, new[] { family }, Array.Empty<IDataCacheEntry<IPropertiesOrderData>>()), selection);
        var property = Assert.Single(description.PropertyDescriptions);
        var shown = (property.DisplayName, property.GetValue(), property.EvaluationState);
        property.SetValue("Supply fan");

        Assert.Equal(("Comment", (object?)"Old", EvaluationState.Default), shown);
        Assert.Equal("Supply fan", await ReadCommentAsync(repository, familyId).WaitAsync(TimeSpan.FromSeconds(30)));
    }

    private static async Task<string?> ReadCommentAsync(IConcurrentRepository repository, FamilyId familyId)
    {
        string? value = null;
        while (string.IsNullOrEmpty(value))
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
