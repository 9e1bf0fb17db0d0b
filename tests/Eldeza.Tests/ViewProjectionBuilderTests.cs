/*
 * Builds a projection through the project's own builder and checks hidden-line removal on two
 * stacked boxes. The test starts an application on a fresh temporary folder and opens a project
 * lifetime registered with that folder's configuration. It then hands the builder two shells, the
 * lower one lying wholly under the upper one, and reads each shell's projected lines back by
 * instance id and mesh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadViewDocuments.Projection;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments: a view's projection as an open project's builder makes it: the shells seen from above, their hidden lines removed.
/// </summary>
public sealed class ViewProjectionBuilderTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test run gets its own folder name.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// A box's twelve triangles, from (x0, y0, z0) to (x1, y1, z1).
    /// </summary>
    private static TransformedMesh Box(double x0, double y0, double z0, double x1, double y1, double z1) => new(
        Enumerable.Range(0, 8).Select(i => new Position3D(((i & 1) == 0 ? x0 : x1).FromMeter(), ((i & 2) == 0 ? y0 : y1).FromMeter(), ((i & 4) == 0 ? z0 : z1).FromMeter())).ToList(),
        new List<int> { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 },
        TransformationMatrixStruct.Identity);

    [Fact]
    public async Task A_box_projects_to_its_top_outline_and_a_box_under_it_is_hidden()
    {
        // The application is started before the folder is created, which is why Dispose checks
        // that the folder exists before deleting it.
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        // Both the configuration and its ProjectLocation are registered as instances in the new
        // project lifetime, which is disposed asynchronously when the test ends.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var model = new ModelId(Guid.NewGuid());
        var (top, under) = (new InstanceId(new RepositoryObjectId(model, new ModelObjectId(Guid.NewGuid()))), new InstanceId(new RepositoryObjectId(model, new ModelObjectId(Guid.NewGuid()))));
        // Box takes each corner's coordinates from the bits of its index (bit 0 picks x, bit 1 y,
        // bit 2 z; corner 5, binary 101, is (x1, y0, z1)). The top box spans z 1 to 2 over the
        // square 0..2, and the lower box spans z -1 to 0 over 0.5..1.5. That is inside the square,
        // so seen from above the lower box is fully covered.
        var (topBox, underBox) = (Box(0, 0, 1, 2, 2, 2), Box(0.5, 0.5, -1, 1.5, 1.5, 0));

        // The count passed with the parts matches the two meshes given. The result is indexed by
        // instance id and then by the very mesh object passed in.
        var projection = new Factory<IConcurrentProjectionBuilder>().Create(project).Build(new ProjectionGraphicParts(ConstantList.Create(
            new ShellEntitiesInfo(top, new List<TransformedMesh> { topBox }, PrecisionRange.MaxRange),
            new ShellEntitiesInfo(under, new List<TransformedMesh> { underBox }, PrecisionRange.MaxRange)), 2), CancellationToken.None);

        var outline = projection[top].Projection[topBox].AsReadOnly();
        // The top box's outline is its square's four edges. Every vertex lies at Z 0 although the
        // box sits between 1 and 2 m, so the projected lines are flattened onto that plane.
        Assert.Equal(4, outline.Count);
        Assert.All(outline, line => Assert.All(line.Vertices, vertex => Assert.Equal(0d, ValueObjectsAccess.Meter.ValueInMeter(vertex.Z))));
        // The covered box keeps its entry but has no visible lines.
        Assert.Empty(projection[under].Projection[underBox].AsReadOnly());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
