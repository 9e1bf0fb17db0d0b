/*
 * Covers the plug's equivalent diameter from two sides. One test sends a create-equipment command
 * for a plug on a rectangular connection point and reads the stored diameter back. The other calls
 * the expression evaluator, built from the application's lifetime, directly with indexed
 * parameters to check string joining and how a scaled length converts to a target type. Dispose
 * removes the test's data folder.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Ventilation.Commands's create-ventilation-equipment command through the command bus: Eldeza.Ventilation.CommandHandlers's plug creator gives the plug the equivalent
/// diameter formula "4 * (Area(...) / Perimeter(...))" of its connection point's profile, which Eldeza.ExpressionEvaluator.Implementation evaluates; and the
/// rules that formula rests on in Eldeza.ExpressionEvaluator.Implementation's evaluator: an int meets a value type's double operator, and the result turns into
/// the target type through a value type converter (none turns a length into an area).
/// </summary>
public sealed class VentilationEquipmentCreationTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_plug_on_a_rectangular_point_gets_four_times_its_area_over_its_perimeter_as_equivalent_diameter()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ModelId model = default;
        ProductInstanceId point = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            var component = access.NewProduct();
            component.AddFamilyOrThrow<ISpaceGraphicModel>();
            // The rectangular profile is 0.2 m wide and 0.1 m high, which fixes the expected area
            // and perimeter.
            component.AddFamilyOrThrow<ISpaceConnectionPoint>().EditableFacade()
                .SetProperty(p => p.Profile, PipeProfileType.Rect)
                .SetProperty(p => p.Width, Length.CreateOrThrow(Meter.FromMeter(0.2)))
                .SetProperty(p => p.Height, Length.CreateOrThrow(Meter.FromMeter(0.1)));
            (model, point) = (product.Id.ModelId, product.NewProductInstance(component).Id);
        }, TransactionDescription.AddingProduct));

        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // WaitAsync limits the wait to 30 seconds so that a handler that stalls fails the test.
        var result = await client.ExecuteCommandAsync(new CreateVentilationEquipmentCommand(model, ConstantList.Create(point),
            VentilationEquipmentType.Plug, new EquipmentCreationParameters())).WaitAsync(TimeSpan.FromSeconds(30));

        // The callback runs on a command error, and Assert.Fail reports the error's text.
        Assert.True(result.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model, out var plugProduct));
        Assert.True(((IReadOnlyProductInstanceComposition)plugProduct).TryGetPredefinedFacade<IPlugVentilationEquipment>(out var plug));
        // Area 0.2 × 0.1 = 0.02 m² and perimeter 2 × (0.2 + 0.1) = 0.6 m give 4 × 0.02 / 0.6 ≈
        // 0.1333 m, checked to 9 decimals.
        Assert.Equal(4 * 0.02 / 0.6, Meter.ValueInMeter(plug.EquivalentDiameter.Meter), 9);
    }

    [Fact]
    public void A_formula_joins_strings_with_plus_and_a_length_times_an_int_converts_into_a_length()
    {
        using var application = new StartedApplication(_dataFolder);
        var evaluator = new Factory<IConcurrentExpressionEvaluator>().Create(application.Lifetime);
        // Builds room for two parameters. Placeholders refer to them in the order they are added:
        // {0} is the first and {1} the second.
        var parameters = new ExpressionParameters.Builder(2);
        // Parameter {0} is the string "A", declared as a string.
        parameters.Add("A", typeof(string));
        parameters.Add(Length.CreateOrThrow(Meter.FromMeter(0.5)), typeof(Length));
        var context = new ExpressionEvaluationContext(parameters.MoveToExpressionParameters(), null);

        // "A" + "-" + "A" gives "A-A".
        Assert.True(evaluator.TryEvaluate("{0} + \"-\" + {0}", context, typeof(string), out var joined));
        // 0.5 m × 3 gives 1.5 m. The int 3 meets Length's operator that takes a double.
        Assert.True(evaluator.TryEvaluate("{1} * 3", context, typeof(Length), out var tripled));
        // The same product has no conversion to Area, so the evaluation reports failure.
        Assert.False(evaluator.TryEvaluate("{1} * 3", context, typeof(Area), out _));

        Assert.Equal("A-A", joined);
        // The result comes back as an object and is cast to Length before its metres are read.
        Assert.Equal(1.5, Meter.ValueInMeter(((Length)tripled!).Meter), 9);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
