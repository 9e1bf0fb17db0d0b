/*
 * Opens a project over a temporary folder to show that the FASTER-backed caches keep parametric
 * graphic properties and records on disk between sessions. It also checks the mesh cache and the
 * size estimate of a mesh value. Each session gets a fresh root lifetime, with the FASTER cache,
 * the log size manager and a rethrowing exception logger registered for the project lifetime, so
 * sessions share only the files. xUnit makes a new class instance per test, so each test gets its
 * own folder, which Dispose deletes.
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
using Eldeza.FasterKV;
using Eldeza.FasterKV.FasterHeapSizeTracking;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ParametricModeling;
using Eldeza.ParametricModeling.DataDefinition;
using Eldeza.ParametricModeling.PersistentCaches;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The parametric graphic caches (Eldeza.ParametricModeling, Eldeza.ParametricModeling.PersistentCaches) on FASTER stores (Eldeza.FasterKV) in a project folder of their own,
/// made through the container's factory in a project lifetime.
/// </summary>
public sealed class ParametricModelingCacheTests : IDisposable
{
    /// <summary>
    /// "N" formats the Guid as 32 hex digits without dashes.
    /// </summary>
    private readonly Project _project = new(Path.Combine(Path.GetTempPath(), "eldeza-parametric-" + Guid.NewGuid().ToString("N")));

    [Fact]
    public async Task Properties_added_in_one_project_session_are_found_by_the_next_whatever_the_variables_order()
    {
        // 2.5 square meters, which must come back unchanged in the second session.
        var surface = Area.CreateOrThrow(ValueObjectsAccess.SquareMeter.FromSquareMeter(2.5));
        await using (var session = await OpenProject())
        {
            // Variables are given as b then a and looked up later as a then b, so a hit shows the
            // key does not depend on insertion order.
            Properties(session).Add(Graphic(("b", "2"), ("a", "1")), new ParametricGraphicProperties(ConnectionPoints("in"), surface));
        }

        // The first session was disposed at the end of its block, before this one opens the same
        // folder.
        await using (var session = await OpenProject())
        {
            var cache = Properties(session);
            Assert.True(cache.TryGetValue(Graphic(("a", "1"), ("b", "2")), out var properties));
            Assert.Equal(surface, properties.SurfaceArea);
            Assert.Equivalent(ConnectionPoints("in")["in"], properties.ConnectionPoints["in"]);
            // A different value for b misses.
            Assert.False(cache.TryGetValue(Graphic(("a", "1"), ("b", "3")), out _));
        }
    }

    [Fact]
    public async Task A_record_added_to_the_records_cache_is_read_back_after_reopening()
    {
        var key = new ParametricGraphicKey([7], new Dictionary<string, string> { ["h"] = "100" });
        // One creator serves both caches. Its logger rethrows, so a failure posted while writing
        // or reading fails the test.
        var creator = new ConcurrentFasterLogSizeManagerCreator(new ThrowingExceptionLogger());
        var written = new ConcurrentParametricGraphicRecordsCache(_project, creator);
        written.Add(key, new ParametricGraphicValue(ConnectionPoints("out"), Area.Default));
        // Disposed before a second cache is made over the same project, so the read below goes
        // through a separate instance.
        await written.DisposeAsync();

        var reopened = new ConcurrentParametricGraphicRecordsCache(_project, creator);
        Assert.True(reopened.TryGetValue(key, out var value));
        Assert.Equivalent(ConnectionPoints("out")["out"], value.ConnectionPoints["out"]);
        await reopened.DisposeAsync();
    }

    [Fact]
    public async Task Meshes_are_kept_for_registered_parts_only()
    {
        await using var session = await OpenProject();
        // The persistent cache gets a factory of its own but uses the session's lifetime, project
        // and key cache.
        var meshCache = new ConcurrentParametricMeshCache(new ConcurrentParametricGraphicMeshPersistentCache(
            new Factory<FasterKVCacheConfig<ParametricGraphicFasterKey, ParametricGraphicMeshesFasterValue>, IConcurrentFasterKVCache<ParametricGraphicFasterKey, ParametricGraphicMeshesFasterValue>>(),
            session.Lifetime, _project, session.Keys));
        var registered = Guid.NewGuid();
        var unregistered = Guid.NewGuid();
        // Only registered is tied to a graphic. SetMeshes on unregistered raises no error, but no
        // meshes are kept for it.
        meshCache.RegisterParametricGraphicById(registered, Graphic(("a", "1")));
        meshCache.SetMeshes(registered, Meshes(3));
        meshCache.SetMeshes(unregistered, Meshes(3));

        Assert.True(meshCache.TryGetMeshes(registered, out var meshes));
        Assert.Equal(3, meshes.Meshes[0].Vertices.Count);
        Assert.False(meshCache.TryGetMeshes(unregistered, out _));
    }

    /// <summary>
    /// With three vertices, the expected size is 144 + 120 + 60 = 324 bytes.
    /// </summary>
    [Fact]
    public void A_mesh_value_is_sized_by_its_vertices_and_faces()
    {
        // Three doubles a vertex and an int a face index, each list, mesh and wrapper with 48 bytes
        // of object overhead.
        Assert.Equal(48 + 48 + 48 + (48 + 3 * 24) + (48 + 3 * 4), ParametricGraphicMeshesFasterValue.Create(Meshes(3)).SizeInBytes);
    }

    /// <summary>
    /// Runs after each test. If a test never created the folder, there is nothing to delete.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_project.Directory))
        {
            Directory.Delete(_project.Directory, recursive: true);
        }
    }

    /// <summary>
    /// Makes a new cache object on each call, over what the session holds.
    /// </summary>
    private static IConcurrentParametricGraphicPropertiesPersistentCache Properties(Session session) =>
        new ConcurrentParametricGraphicPropertiesPersistentCache(session.Lifetime, session.PropertiesFactory, session.Project, session.Keys);

    /// <summary>
    /// Everything is registered under the project lifetime tag, and the session's lifetime is
    /// created from that tag.
    /// </summary>
    private async Task<Session> OpenProject()
    {
        var root = new RootLifetimeBuilder(new SilentLogger()).WithRegistrations(new IRegistration[]
        {
            new GenericPerRequestRegistration<IProjectLifetimeTag>(typeof(ConcurrentFasterKVCache<,>)),
            new SingletonRegistration<IProjectLifetimeTag>(typeof(ConcurrentFasterLogSizeManagerCreator)),
            new InstanceRegistration<IProjectLifetimeTag>(new ThrowingExceptionLogger()),
        }).Build();
        return new Session(await root.RootLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(), _project);
    }

    /// <summary>
    /// All graphics share ids 1, 2, 3 and differ only in their variables. Add throws on a repeated
    /// name.
    /// </summary>
    private static ParametricGraphic Graphic(params (string Name, string Value)[] variables)
    {
        var values = new Dictionary<string, string>();
        foreach (var (name, value) in variables)
        {
            values.Add(name, value);
        }

        return new ParametricGraphic([1, 2, 3], values);
    }

    /// <summary>
    /// One point with the given name, placed at (1, 2, 3) m with the unit axes as directions: an
    /// ellipse 0.2 m in both sizes.
    /// </summary>
    private static Dictionary<string, ConnectionPointInfo> ConnectionPoints(string name)
    {
        var size = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(0.2));
        var placement = new TransformationMatrix(new Position3D(Meter(1), Meter(2), Meter(3)), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));
        return new Dictionary<string, ConnectionPointInfo> { [name] = new ConnectionPointInfo(name, placement, PipeProfileType.Ellipse, size, size) };
    }

    /// <summary>
    /// All vertices sit at the origin with one face 0, 1, 2, so only the vertex count varies.
    /// </summary>
    private static ParametricGraphicMeshes Meshes(int vertices)
    {
        var positions = new Position3D[vertices];
        Array.Fill(positions, new Position3D(Meter(0), Meter(0), Meter(0)));
        return new ParametricGraphicMeshes(ConstantList.Create(new Eldeza.Mesh.Mesh(positions, [0, 1, 2])));
    }

    private static Prisarix.Common.InternationalSystemOfUnits.Meter Meter(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    /// <summary>
    /// FullPath puts a project file inside Directory.
    /// </summary>
    private sealed record Project(string Directory) : IProjectLocation
    {
        public string FullPath => Path.Combine(Directory, "project.eldeza");
    }

    /// <summary>
    /// Keys and PropertiesFactory are new for each session. Disposing the session disposes only its
    /// lifetime.
    /// </summary>
    private sealed class Session(IAsyncNestedLifetime lifetime, IProjectLocation project) : IAsyncDisposable
    {
        public IAsyncNestedLifetime Lifetime { get; } = lifetime;

        public IProjectLocation Project { get; } = project;

        public ConcurrentParametricGraphicFasterKeyCache Keys { get; } = new();

        public Factory<FasterKVCacheConfig<ParametricGraphicFasterKey, ParametricGraphicPropertiesFasterValue>,
            IConcurrentFasterKVCache<ParametricGraphicFasterKey, ParametricGraphicPropertiesFasterValue>> PropertiesFactory { get; } = new();

        public ValueTask DisposeAsync() => Lifetime.DisposeAsync();
    }

    /// <summary>
    /// Rethrows whatever is posted, so a reported error reaches the caller of Post.
    /// </summary>
    private sealed class ThrowingExceptionLogger : IConcurrentExceptionLogger
    {
        public void Post(Exception exception, AdditionalInformation? additionalInformation = default) => throw exception;
    }

    /// <summary>
    /// Discards every log call.
    /// </summary>
    private sealed class SilentLogger : ILogger
    {
        public void Log(LogEventLevel level, string message)
        {
        }

        public void Log<T>(LogEventLevel level, string format, T parameter)
        {
        }

        public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2)
        {
        }

        public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3)
        {
        }

        public void Log(LogEventLevel level, string format, params object?[] parameters)
        {
        }
    }
}
