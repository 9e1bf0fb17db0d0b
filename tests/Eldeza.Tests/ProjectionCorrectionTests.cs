/*
 * Tests how points and distances reach a command through the program's CAD input manager.
 * PickedPoint opens a project and adds a space view; when a camera is given, the view shows a
 * projection by it. It opens the view on the host, queues the user's pick on the host's input
 * manager, and asks the program's environment for a point. One test drives the view's input point
 * filter directly with two point histories. Another checks that a typed distance is divided by the
 * scale given.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;
using Eldeza.CommonValueObjects;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadPlatform.Implementation: a point picked through the program's input manager in an open view's drawing: where the view shows a projection,
/// the project's projection correction decorator gives the model's point on the ground plane that the drawing shows there.
/// </summary>
public sealed class ProjectionCorrectionTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_point_picked_in_a_projected_view_is_the_model_s_ground_point_the_drawing_shows_there()
    {
        // The camera tilted by 60 degrees about the world's X: the ground's Y shows at half its length.
        var cos = Math.Cos(Math.PI / 3);
        // cos 60° is 0.5 and sin 60° is about 0.866. A ground point (3, 4, 0) therefore shows at
        // drawing Y = 4 × 0.5 = 2, so the pick at (3, 2) should give back (3, 4, 0).
        var sin = Math.Sin(Math.PI / 3);
        // The camera's rows are X (1, 0, 0), Y (0, 0.5, 0.866) and Z (0, −0.866, 0.5); the matrix
        // is held in the struct form PickedPoint takes.
        TransformationMatrixStruct camera = new TransformationMatrix(Position3D.Zero, Vector3.XAxis, new Vector3(0, cos, sin), new Vector3(0, -sin, cos));

        var point = await PickedPoint(camera, new CadPoint3D(3, 2, 0));

        // The result comes from floating-point trigonometry, so it is compared within
        // Meter.Epsilon, with the point's text as the failure message.
        Assert.True(point.Equals(Point(3, 4, 0), Meter.Epsilon), point.ToString());
    }

    [Fact]
    public async Task A_point_picked_in_a_view_without_projection_is_the_drawing_s_own()
    {
        // Without a camera the view gets no projection settings, and the drawing's point comes
        // back as it is, Z = 0.5 included.
        var point = await PickedPoint(null, new CadPoint3D(3, 2, 0.5));

        Assert.True(point.Equals(Point(3, 2, 0.5), Meter.Epsilon), point.ToString());
    }

    [Fact]
    public async Task The_view_s_input_point_filter_projects_a_cursor_point_given_after_a_last_point_and_not_one_given_without()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        ViewId viewId = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            // A new space view on a product named "Room", with the view named "View1".
            var view = ViewEntitiesPasteTests.NewSpaceView(access.NewNamedProduct("Room", null), "View1");
            ((IProductView)view).GetPredefinedFamilyOrThrow<ISpaceDwgViewParameters>().EditableFacade().SetProperty(p => p.ShowProjection, true);
            ((IProductView)view).AddPredefinedFamilyOrThrow<IIsometricDwgViewParameters>().EditableFacade()
                .SetProperty(p => p.ProjectionTransformationMatrix, new ProjectionTransformationMatrix(TransformationMatrixStruct.Identity));
            viewId = view.Id;
        }, TransactionDescription.AddingProduct));
        var document = CadProjectDemoInsertCommandTests.OpenView(application, project, viewId).Document;
        // The drawing is looked at from the top; the filter works while a point prompt enables it.
        var database = CadDatabase.Of(document.Database.Id);
        // Adds a viewport table record and makes it the database's active viewport.
        database.ActiveViewportId = database.Add(new DbViewportTableRecord(), default);
        new Factory<IConcurrentInputPointFilterConfigurator>().Create(project).EnableFilter();
        var environment = application.Host.CreateEnvironment();
        // Takes the filter registered for the opened document from the host environment's
        // register.
        var filter = environment.InputPointFilterRegister.FilterOf(document)!;

        // With no history flags the last point counts as set, so the filter changes the cursor
        // point.
        Assert.True(filter.ProcessInputPoint(environment, new(document, CadPoint3D.Zero, new CadPoint3D(3, 2, 0), PointHistory.None, null!)).ChangedPoint);
        // With LastPointIsNotSet the filter leaves the point unchanged.
        Assert.False(filter.ProcessInputPoint(environment, new(document, CadPoint3D.Zero, new CadPoint3D(3, 2, 0), PointHistory.LastPointIsNotSet, null!)).ChangedPoint);
        // Closing the document must succeed before the application and project are disposed.
        Assert.True(application.Host.DocManager.Close(document));
    }

    [Fact]
    public void A_distance_typed_in_a_scaled_drawing_is_divided_by_the_scale_as_points_are()
    {
        using var application = new StartedApplication(_dataFolder);
        // The program's CAD environment wraps a host environment; no project is opened, so the
        // data folder is not created.
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        // The host's user types 250. Dividing by the 100 passed below gives 2.5 meters, checked to
        // 9 decimal places.
        application.Host.InputManager.Answer(250.0);

        Assert.True(environment.InputManager.TryGetDistance(100, Position3D.Zero, "Distance", out var distance));
        Assert.Equal(2.5, ValueObjectsAccess.Meter.ValueInMeter(distance.Meter), 9);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Builds a Position3D from coordinates given in meters.
    /// </summary>
    private static Position3D Point(double x, double y, double z) => new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(z));

    /// <summary>
    /// A space view (showing a projection by the camera given, if one is) opened on the host; the host's user picks the point
    /// given in its drawing, and the program's input manager, as a command takes it from the environment, answers.
    /// </summary>
    private async Task<Position3D> PickedPoint(TransformationMatrixStruct? camera, CadPoint3D picked)
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        ViewId viewId = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var view = ViewEntitiesPasteTests.NewSpaceView(access.NewNamedProduct("Room", null), "View1");
            // Only when a camera is given does the view turn on ShowProjection and get isometric
            // parameters holding the camera's matrix.
            if (camera is { } matrix)
            {
                ((IProductView)view).GetPredefinedFamilyOrThrow<ISpaceDwgViewParameters>().EditableFacade().SetProperty(p => p.ShowProjection, true);
                ((IProductView)view).AddPredefinedFamilyOrThrow<IIsometricDwgViewParameters>().EditableFacade()
                    .SetProperty(p => p.ProjectionTransformationMatrix, new ProjectionTransformationMatrix(matrix));
            }

            viewId = view.Id;
        }, TransactionDescription.AddingProduct));
        var document = CadProjectDemoInsertCommandTests.OpenView(application, project, viewId).Document;
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        // The pick is queued on the host before the program asks for a point, so the request finds
        // it waiting.
        application.Host.InputManager.Answer(picked);

        Assert.True(environment.InputManager.TryGetPoint(document, 1, "Point", out var point, out _));
        // The document is closed before the application and project are disposed on return.
        Assert.True(application.Host.DocManager.Close(document));
        return point;
    }
}
