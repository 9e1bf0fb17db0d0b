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
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyPage;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 169, the property page's back end in an open project: the data cache's data of a selected family is described with a
/// value provider per property, which reads the property's value and sends an edit to the repository for the family.
/// </summary>
public sealed class PropertyPageTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_selected_family_s_property_is_shown_with_its_value_and_an_edit_is_sent_for_the_family()
    {
        using var application = new StartedApplication(_dataFolder);
        var handler = new ValuesChangedHandler();
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation),
            new InstanceRegistration<IProjectLifetimeTag>(handler)));
        var id = new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        var flow = new PropertyDescriptionData(new DataValueFieldId("Flow"), "Flow", "Air", "", 120.0, typeof(double), null, false, true, false,
            false, false, "", PropertyEvaluationState.Constant, null, new RangeValues(Array.Empty<CustomEnumValue>(), false));
        var family = new Factory<IConcurrentDataCacheInternal<IFamilyDescriptionData>>().Create(project)
            .PushData(id, new FamilyDescriptionData(new FamilyFacadeId(Guid.NewGuid()), new[] { flow }, new[] { new FamilyId(id) }));
        var selection = new HashSet<SelectionSetTuple> { new(ConstantSet.Create(id)) };

        var description = new Factory<IFamilyDescriptionBuilder>().Create(project)
            .Build(new SelectedObjectsDescriptionData(selection, new[] { family }, Array.Empty<IDataCacheEntry<IPropertiesOrderData>>()), selection);
        var property = Assert.Single(description.PropertyDescriptions);
        var shown = (property.DisplayName, property.GetValue(), property.EvaluationState);
        property.SetValue(150.0);

        Assert.Equal(("Flow", (object?)120.0, EvaluationState.Default), shown);
        var sent = await handler.Received.Task.WaitAsync(TimeSpan.FromSeconds(30));
        Assert.Equal((new FamilyId(id), flow.PropertyId, (object)150.0), (Assert.Single(sent.FamilyIds), sent.FieldId, sent.NewValue));
    }

    private sealed class ValuesChangedHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, PropertyValuesChangedCommand>
    {
        public TaskCompletionSource<PropertyValuesChangedCommand> Received { get; } = new();

        public bool TryHandle(PropertyValuesChangedCommand input, out EmptyOutput output)
        {
            Received.TrySetResult(input);
            output = default;
            return true;
        }
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
