/*
 * Creates a project through the project manager, with the repository registration of
 * ModelsRepositoryImplementationTests so that project's repository can be fetched from its
 * configuration. One transaction builds a network holding a system entry, a duct, a duck and an
 * outlet with air consumption, each placed with a position value. The test polls until every
 * element carries a pressure loss, expects zero for the duck, and closes the project through the
 * manager before Dispose deletes the folder.
 */
using Eldeza.Container.Implementation;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Ventilation: a duck's pressure loss, calculated by Eldeza.Ventilation.Reactors's controller with the rest of its system in a project Eldeza.Project's project manager created.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class DuckPressureLossTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_system_with_a_duck_between_two_ducts_gets_a_pressure_loss_for_every_element()
    {
        // The extra registration is what lets OpenProjectRepository.Of hand back the repository of
        // the project the manager creates below.
        using var application = new StartedApplication(_dataFolder, ModelsRepositoryImplementationTests.OpenProjectRepository.Registration);
        // The folder is created up front because the configuration points the new project at it.
        Directory.CreateDirectory(_dataFolder);
        var project = new ProjectConfiguration(false, _dataFolder, "Project1");
        // Creation is bounded to 60 seconds and must report success before the repository is
        // fetched.
        Assert.True((await application.Services.ProjectManager.NewAsync(project).WaitAsync(TimeSpan.FromSeconds(60))).IsSuccess);
        var repository = ModelsRepositoryImplementationTests.OpenProjectRepository.Of(project);
        // The facade schema comes from the application lifetime, not from a project.
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime);
        var elements = new List<ProductInstanceId>();

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var network = VentilationReactorsTests.Named(access.NewProduct());
            var enter = VentilationReactorsTests.Named(access.NewProduct());
            // The system entry gets a maximum speed of 10 m/s.
            VentilationReactorsTests.Equipment<ISystemEnterVentilationEquipment>(schema, enter)
                .SetProperty(e => e.MaxSpeed, Speed.CreateOrThrow(MeterPerSecond.FromMeterPerSecond(10)));
            var duct = VentilationReactorsTests.Named(access.NewProduct());
            VentilationReactorsTests.Equipment<ILinearVentilationEquipment>(schema, duct).SetProperty(d => d.Length, Distance.CreateOrThrow(Meter.FromMeter(2)));
            var duck = VentilationReactorsTests.Named(access.NewProduct());
            VentilationReactorsTests.Equipment<IDuckVentilationEquipment>(schema, duck).SetProperty(d => d.Length, Length.CreateOrThrow(Meter.FromMeter(1)));
            var outlet = VentilationReactorsTests.Named(access.NewProduct());
            VentilationReactorsTests.Equipment<ILinearVentilationEquipment>(schema, outlet).SetProperty(d => d.Length, Distance.CreateOrThrow(Meter.FromMeter(1)));
            // The outlet's 0.1 m³/s is the only air consumption set in the system.
            outlet.GetOrAddFamily<IEditableAirConsumption>().EditableFacade()
                .SetProperty(a => a.AirConsumption, VolumetricFlow.CreateOrThrow(CubicMeterPerSecond.FromCubicMeterPerSecond(0.1)));
            // Each element is placed with the paired value and its id kept in the same order, so
            // elements[2] is the duck.
            elements.AddRange(new[] { (enter, 0.0), (duct, 0.0), (duck, 2.0), (outlet, 3.0) }
                .Select(p => VentilationReactorsTests.Place(network.NewProductInstance(p.Item1), p.Item2).Id));
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));

        // Null means an instance is not yet readable or has no pressure loss family, so polling
        // waits until every element has one.
        await Poll.Whether(() => elements.All(e => PressureLoss(repository, e) != null));

        // The duck's coefficient is its base calculator's: none, so no loss of its own.
        Assert.Equal(0, PressureLoss(repository, elements[2]));
        // The project is closed within 60 seconds and must succeed, so the test does not leave it
        // open when the folder is deleted.
        Assert.True((await application.Services.ProjectManager.CloseAsync().WaitAsync(TimeSpan.FromSeconds(60))).IsSuccess);
    }

    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);

    private static double? PressureLoss(IConcurrentRepository repository, ProductInstanceId instance)
    {
        using var connection = repository.ReadConnection(false);
        // FirstOrDefault yields null while the instance has no pressure loss family, and the first
        // value when it has one.
        return connection.TryGetProductInstance(instance, out var read)
            ? read.GetPredefinedFamilies<IPressureLoss>().Select(f => (double?)f.Facade().PressureLoss.Value).FirstOrDefault()
            : null;
    }
}
