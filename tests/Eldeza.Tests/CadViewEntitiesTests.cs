/*
 * Tests pieces of the CAD view entities. Some checks are pure: scaling a viewport's geometry for
 * scaled content, equality of clip reference paths, the draw-kind check, and a world draw wrapper
 * that multiplies model lengths into drawing units and hands trait colours to the host. The others
 * start an application and build a project lifetime directly from a ProjectConfiguration. Through
 * that lifetime they check that the in-memory provider returns the same drawing each time and
 * creates its cache folder. They also check that a projection which fails to build throws again on
 * the next request.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewEntities: a project's drawing, the host draw context the view's geometry reaches; the detail level rules: a viewport's
/// geometry for scaled content, the clip reference paths that key the viewports gathered for underlayers, the draw kinds
/// drawn as no real object.
/// </summary>
public sealed class CadViewEntitiesTests : IDisposable
{
    /// <summary>
    /// A GUID in "N" form keeps each test's data folder separate.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void Content_drawn_at_scale_two_gets_half_the_pixel_size_and_a_frame_scaled_by_two()
    {
        // An identity frame, so any axis change seen below comes only from the scaling.
        var frame = new ViewportFrame(TransformationMatrixStruct.Identity, default, default);

        // Scale 2 on a 0.004 m pixel size: the pixel size is divided (0.004 / 2 = 0.002 m), while
        // the frame's world-to-eye X axis is multiplied, becoming (2, 0, 0).
        var scaled = new ViewportGeometry(frame, ValueObjectsAccess.Meter.FromMeter(0.004)).ForScaledContent(new PositiveScalar(2));

        Assert.Equal(ValueObjectsAccess.Meter.FromMeter(0.002), scaled.PixelSize);
        Assert.Equal(new Vector3(2, 0, 0), scaled.Frame.WorldToEyeTransformation.XAxis());
    }

    [Fact]
    public void Clip_reference_paths_are_equal_only_with_the_same_families_in_the_same_order()
    {
        var model = new ModelId(Guid.NewGuid());
        var a = new FamilyId(new RepositoryObjectId(model, new ModelObjectId(Guid.NewGuid())));
        var b = new FamilyId(new RepositoryObjectId(model, new ModelObjectId(Guid.NewGuid())));

        // Both families belong to one model and differ only in their object GUIDs.
        Assert.Equal(new ClipReferencePath(ConstantList.Create(a, b)), new ClipReferencePath(ConstantList.Create(a, b)));
        // The same two families reversed give a different path, so order is part of a path's
        // equality.
        Assert.NotEqual(new ClipReferencePath(ConstantList.Create(a, b)), new ClipReferencePath(ConstantList.Create(b, a)));
    }

    [Fact]
    public async Task A_project_draws_into_one_drawing_kept_in_its_graphic_cache_folder()
    {
        using var application = new StartedApplication(_dataFolder);
        // The folder is created first because the configuration below points the project at it.
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        // Rather than going through OpenProject, the project scope is built by hand: the
        // configuration and its ProjectLocation are registered as instances in the lifetime.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var provider = new Factory<IConcurrentProjectDatabaseInMemoryProvider>().Create(project);

        // The drawing is obtained through the host's document manager.
        var database = provider.GetOrCreateDatabase(application.Host.DocManager);

        // A second request returns an equal database, so the project keeps one drawing.
        Assert.Equal(database, provider.GetOrCreateDatabase(application.Host.DocManager));
        // After the first request, a "ProjectDWGCache" folder exists under the project's
        // directory.
        Assert.True(Directory.Exists(Path.Combine(configuration.ProjectLocation.Directory, "ProjectDWGCache")));
    }

    [Fact]
    public async Task A_projection_that_failed_to_build_is_not_handed_out_empty_on_the_next_request()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        // The project's drawing is wrapped in a cookie so the open-object services can take it.
        var database = new CadDatabaseCookie(new Factory<IConcurrentProjectDatabaseInMemoryProvider>().Create(project).GetOrCreateDatabase(application.Host.DocManager));
        ObjectId lineId;
        // The using blocks close the line, model space and block table in reverse order; only the
        // line's ObjectId is kept after they close.
        using (var blockTable = application.Host.OpenCadObjectService.OpenBlockTableOrThrow(database))
        using (var modelSpace = application.Host.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object, OpenMode.ForWrite))
        using (var line = Prisarix.CadInterop.Objects.CadPrimitivesFactory.CreateLine(modelSpace.Object.NewEntry<IDbLine>(), CadPoint3D.Zero, new CadPoint3D(1, 0, 0)).Append().ToCookie())
        {
            lineId = line.Object.ObjectId;
        }
        var creator = new Factory<IConcurrentProjectionOfGraphicCreator>().Create(project);
        var graphicController = new Prisarix.CadInterop.Objects.CustomObjects.GraphicController(application.Host);

        // The host stand-in's flatten service builds no hidden edges, so every request fails.
        Assert.Throws<InvalidOperationException>(() => creator.GetOrCreateBlockTableRecord(new EntityController(graphicController), lineId, CadPoint3D.Zero, CadVector3D.ZAxis));
        // The identical second request must throw again rather than return anything stored by the
        // first failed attempt.
        Assert.Throws<InvalidOperationException>(() => creator.GetOrCreateBlockTableRecord(new EntityController(graphicController), lineId, CadPoint3D.Zero, CadVector3D.ZAxis));
    }

    [Fact]
    public void Model_geometry_reaches_the_host_in_drawing_units_in_the_colour_of_its_traits()
    {
        // The recorder stands in for the host and keeps each primitive it receives along with its
        // current colour.
        var host = new RecordingWorldDraw();
        // The scale factor 1000 turns model lengths into drawing units, so 2.5 m is drawn at x =
        // 2500.
        var draw = new GiWorldDraw(host, new GiWorldGeometry(host, new PositiveScalar(1000)), DummyLineTypeToObjectIdConverter.Instance);

        // The red colour applies only inside this traits scope, which closes after the line is
        // drawn.
        using (var traits = draw.SubEntityTraits().NewTraits())
        {
            traits.SetColor(new Color(255, 0, 0));
            draw.Geometry().Line(Position3D.Zero, new Position3D(ValueObjectsAccess.Meter.FromMeter(2.5), Meter.Zero, Meter.Zero), Vector3.ZAxis);
        }

        // Exactly one primitive must arrive; Assert.Single returns it for the checks below.
        var line = Assert.Single(host.Primitives);
        Assert.Equal(new CadPoint3D(2500, 0, 0), line.Points[1]);
        Assert.Equal(new Color(255, 0, 0), line.Color);
        // The host's own colour is back at default after the scope, so the red is carried only by
        // the recorded line.
        Assert.Equal(default, host.Color);
    }

    [Fact]
    public void A_fake_or_previewed_object_is_drawn_as_no_real_object_and_an_exported_one_as_real()
    {
        // A preview for a moved object counts as not a real object, while an object drawn for
        // export does.
        Assert.True(EntityDrawKind.PreviewForMovedObject.IsNotRealObject());
        Assert.False(EntityDrawKind.RealObjectForExport.IsNotRealObject());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
