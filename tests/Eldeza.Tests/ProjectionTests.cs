/*
 * Writes one instance's projection through the project's drawing projection storage and reads it
 * back through the drawing projection provider. The export projection provider, asked the same
 * thing, has nothing. Both calls resolve separate factory products from the same hand-made project
 * lifetime, so the storage and the drawing provider share their projections within it, while the
 * export one keeps its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Projection: a project lifetime of the started application hands out one drawing projection cache that
/// the coordinators (Eldeza.CadViewDocuments) write and the view entities (Eldeza.CadViewEntities) read, and a separate export one.
/// </summary>
public sealed class ProjectionTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary data folder, named by a fresh GUID.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task What_the_drawing_storage_takes_the_drawing_provider_gives_and_the_export_one_not()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        // The view id is empty and the instance id is made from new GUIDs, so the entry cannot
        // meet one written by anything else.
        var (view, instance) = (ViewId.Empty, new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))));

        // A dictionary with one entry: the instance's projection, set to the empty value.
        new Factory<IConcurrentDrawingProjectionStorage>().Create(project)
            .UpdateProjection(view, new Dictionary<InstanceId, ProjectionWithPrecision> { [instance] = ProjectionWithPrecision.Empty });

        // A provider resolved separately returns the stored value, which shows that it reads the
        // same projections the storage wrote.
        Assert.Equal(ProjectionWithPrecision.Empty, new Factory<IConcurrentDrawingProjectionProvider>().Create(project).GetTopInstanceProjectionWithPrecision(view, instance));
        // The export provider returns null for the same view and instance.
        Assert.Null(new Factory<IConcurrentExportProjectionProvider>().Create(project).GetTopInstanceProjectionWithPrecision(view, instance));
    }

    /// <summary>
    /// Removes the data folder, which the test creates itself.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
