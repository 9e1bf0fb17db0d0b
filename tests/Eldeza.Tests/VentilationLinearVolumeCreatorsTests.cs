/*
 * Sends create-linear-volume commands whose graphic either has a space graphic model or lacks one,
 * then checks that the first volume is stored and the second is refused. PlacePoints builds, in
 * one transaction, a product with two mirrored connection points and an instance of a graphic
 * product. The class shares the PipelineTests xUnit collection, so xUnit does not run these tests
 * in parallel with that collection's other tests. Dispose removes the data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Ventilation.CommandHandlers: a linear volume created through the command bus with a graphic to cut goes to the creator of that graphic's
/// kind, which has Eldeza.Repeater's configurator set the graphic up for the new volume.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class VentilationLinearVolumeCreatorsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_volume_cut_to_a_placed_parametric_graphic_spans_its_points_and_one_to_an_unplaced_graphic_is_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The placed graphic has a parametric graphic and a space graphic model.
        var (model, begin, end, placed) = PlacePoints(repository, graphic => graphic.AddFamilyOrThrow<IParametricGraphic>(), true);
        // The unplaced graphic has only the parametric graphic and no space graphic model.
        var (_, otherBegin, otherEnd, unplaced) = PlacePoints(repository, graphic => graphic.AddFamilyOrThrow<IParametricGraphic>(), false);

        // The placed graphic is accepted with no errors.
        Assert.Empty(await Send(project, new CreateLinearVolumeCommand(begin, end, placed, false)));
        var refused = await Send(project, new CreateLinearVolumeCommand(otherBegin, otherEnd, unplaced, false));

        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model, out var product));
        Assert.True(((IReadOnlyProductInstanceComposition)product).TryGetPredefinedFacade<ILinearVolume>(out var volume));
        // The begin and end points are 0 m and 2 m along X, which gives a 2 m volume.
        Assert.Equal(Length.CreateOrThrow(Meter.FromMeter(2)), volume.Length);
        // The single refusal names the missing family.
        Assert.Contains(nameof(ISpaceGraphicModel), Assert.Single(refused));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A product holding two mirrored connection points (the begin point at the origin facing -X, the end point 2 m on
    /// facing +X) and an instance of a graphic, placed at the origin or not.
    /// </summary>
    private static (ModelId Model, ProductInstanceId Begin, ProductInstanceId End, ProductInstanceId Graphic) PlacePoints(
        IConcurrentRepository repository, Action<IProduct> addGraphic, bool placed)
    {
        (ModelId, ProductInstanceId, ProductInstanceId, ProductInstanceId) result = default;
        // The whole setup runs in one transaction and result is assigned inside it.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            var component = access.NewProduct();
            component.AddFamilyOrThrow<ISpaceGraphicModel>();
            // Each Place call sets the transformation on its own instance of this component.
            component.AddFamilyOrThrow<ISpaceConnectionPoint>();
            ProductInstanceId Place(double x, Vector3 xAxis, Vector3 zAxis)
            {
                var instance = product.NewProductInstance(component);
                instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(graphic => graphic.Transformation,
                    new TransformationMatrix(new Position3D(Meter.FromMeter(x), Meter.FromMeter(0), Meter.FromMeter(0)), xAxis, Vector3.YAxis, zAxis));
                return instance.Id;
            }

            // The graphic is a product of its own, and its instance is added to the outer product.
            var graphic = access.NewProduct();
            addGraphic(graphic);
            if (placed)
            {
                // A graphic without this family is the unplaced case.
                graphic.AddFamilyOrThrow<ISpaceGraphicModel>();
            }

            // The tuple's elements are evaluated left to right: the begin point at 0, the end
            // point at 2 m, then the graphic instance.
            result = (product.Id.ModelId, Place(0, Vector3.ZAxis, -Vector3.XAxis), Place(2, -Vector3.ZAxis, Vector3.XAxis),
                product.NewProductInstance(graphic).Id);
        }, TransactionDescription.AddingProduct));
        return result;
    }
}
