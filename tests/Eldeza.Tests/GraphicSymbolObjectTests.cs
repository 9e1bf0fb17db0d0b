/*
 * Checks the graphic symbol metadata services against drawings opened on the started application's
 * host. The constructor builds a lifetime in which SymbolServicesCatcher receives the reader,
 * writer, cache creator, cache manager, auto runners, environment factory and folder provider and
 * passes them to the SymbolServices instance through Take, so the tests call these services
 * directly. Drawing creates an empty file, opens it and writes metadata into it, while OpenSymbol
 * opens the stored metadata object itself. Dispose ends the lifetime, then the application, then
 * deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eldeza.CadGraphicSymbolObject;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.AutoRun;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.GraphicSymbol;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The graphic symbol's CAD object (Eldeza.CadGraphicSymbolObject): its metadata written into a drawing and read back, the
/// cache entries built from drawings, and the object's own field rules, through the services the
/// application lifetime hands out on the host stand-in.
/// </summary>
public sealed class GraphicSymbolObjectTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StartedApplication _application;
    private readonly SymbolServices _services = new();
    private readonly INestedLifetime _lifetime;

    public GraphicSymbolObjectTests()
    {
        // The folder must exist before Drawing writes files into it.
        Directory.CreateDirectory(_dataFolder);
        _application = new StartedApplication(_dataFolder);
        // _services is registered as the instance behind ISymbolServicesSink, so the catcher's
        // constructor can push the services into it; the tests read _services right after
        // construction and rely on the catcher being built with this lifetime.
        _lifetime = _application.CreateLifetime(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IDllMainLifetimeTag>(_services),
            new SingletonRegistration<IDllMainLifetimeTag>(typeof(SymbolServicesCatcher), isDefault: true)));
    }

    [Fact]
    public void Metadata_written_into_a_drawing_is_read_back_from_its_file()
    {
        var path = Drawing("valve.dwg", new GraphicSymbolMetaData("Valve", "Fittings"));

        var read = _services.Reader.Read(_application.Host.DocManager, _application.Host.OpenCadObjectService, path);

        Assert.Equal(new GraphicSymbolMetaData("Valve", "Fittings"), read);
    }

    [Fact]
    public void Writing_again_replaces_the_stored_metadata()
    {
        var path = Drawing("fan.dwg", new GraphicSymbolMetaData("Fan", "Old"));
        // Drawing leaves its document open, so the last open document is fan.dwg.
        var document = _application.Host.DocManager.Documents[^1];

        _services.Writer.Write(_application.Host.OpenCadObjectService, document, new GraphicSymbolMetaData("Fan", "New"));

        // Reads through the open document's database rather than through the file path.
        Assert.Equal("New", _services.Reader.Read(_application.Host.OpenCadObjectService, document.Database).Category);
    }

    [Fact]
    public void A_drawing_without_metadata_reads_as_empty_and_an_unreadable_one_throws()
    {
        // Unlike Drawing, nothing is written into this document.
        var document = _application.Host.DocManager.Open(Path.Combine(_dataFolder, "plain.dwg"));

        var read = _services.Reader.Read(_application.Host.OpenCadObjectService, document.Database);

        Assert.Equal(new GraphicSymbolMetaData(string.Empty, string.Empty), read);
        // missing.dwg was never written or opened, and reading it by path is expected to throw.
        Assert.Throws<InvalidOperationException>(() => _services.Reader.Read(
            _application.Host.DocManager, _application.Host.OpenCadObjectService, Path.Combine(_dataFolder, "missing.dwg")));
    }

    [Fact]
    public void The_cache_creator_stores_the_metadata_and_a_preview_in_the_cache_folder()
    {
        var path = Drawing("damper.dwg", new GraphicSymbolMetaData("Damper", "Dampers"));
        var cacheFolder = Path.Combine(_dataFolder, "cache", "damper");

        _services.Creator.Create(_application.Host.DocManager, _application.Host.OpenCadObjectService, path, cacheFolder);

        Assert.Equal(new GraphicSymbolMetaData("Damper", "Dampers"),
            _services.CacheManager.LoadMetaData(Path.Combine(cacheFolder, GraphicSymbolConstants.MetaDataFileName)));
        Assert.True(File.Exists(Path.Combine(cacheFolder, GraphicSymbolConstants.PreviewFileName)));
    }

    [Fact]
    public void The_cache_creator_skips_a_drawing_whose_path_is_too_long()
    {
        // The file name alone is 264 characters, 260 plus .dwg, before the folder is prepended; no
        // file is created.
        var path = Path.Combine(_dataFolder, new string('a', 260) + ".dwg");
        var cacheFolder = Path.Combine(_dataFolder, "cache", "long");

        _services.Creator.Create(_application.Host.DocManager, _application.Host.OpenCadObjectService, path, cacheFolder);

        // The creator is expected to return without throwing and without creating the cache
        // folder.
        Assert.False(Directory.Exists(cacheFolder));
    }

    [Fact]
    public void The_object_files_description_then_category_and_reads_missing_fields_as_empty()
    {
        var path = Drawing("grille.dwg", new GraphicSymbolMetaData("Grille", "Terminals"));
        var filer = new DbMemoryFiler();
        var symbol = OpenSymbol(path, OpenMode.ForWrite);
        // Writes the object's fields into the memory filer in filing order.
        symbol.DwgOut(filer);
        // An empty filer has no fields to read, so both values become empty; Close keeps that
        // state, which the read by path below then sees.
        symbol.DwgIn(new DbMemoryFiler());
        symbol.Close();

        // The description, Grille, is filed before the category, Terminals.
        Assert.Equal(new object[] { "Grille", "Terminals" }, filer.Fields);
        Assert.Equal(new GraphicSymbolMetaData(string.Empty, string.Empty),
            _services.Reader.Read(_application.Host.DocManager, _application.Host.OpenCadObjectService, path));
    }

    [Fact]
    public void The_object_refuses_a_null_value_and_a_write_while_open_to_read()
    {
        var path = Drawing("hood.dwg", new GraphicSymbolMetaData("Hood", "Terminals"));
        var symbol = (GraphicSymbolObject)OpenSymbol(path, OpenMode.ForWrite);
        // Opened for write, so the null check is what throws here.
        Assert.Throws<ArgumentNullException>(() => symbol.Description = null!);
        symbol.Close();

        // Closed first, then opened again for read only.
        symbol = (GraphicSymbolObject)OpenSymbol(path, OpenMode.ForRead);
        // Any write on an object opened for read is expected to throw InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => symbol.Category = "Other");
        symbol.Close();
    }

    [Fact]
    public void The_auto_runner_builds_the_program_symbols_cache_only_when_the_settings_ask_for_it()
    {
        var folders = _services.ProgramFolders;
        Directory.CreateDirectory(folders.GraphicSymbolsFolder);
        // The name is already rooted, and Path.Combine returns a rooted second path as it is, so
        // the drawing lands in the program symbols folder.
        var path = Drawing(Path.Combine(folders.GraphicSymbolsFolder, "tee.dwg"), new GraphicSymbolMetaData("Tee", "Fittings"));
        // Where the runner is expected to put tee.dwg's metadata.
        var metaDataFile = Path.Combine(folders.GetGraphicSymbolsCacheFolder(path), GraphicSymbolConstants.MetaDataFileName);
        // Exactly one AutomaticGraphicSymbolCacheCreator is expected among the registered auto
        // runners.
        var runner = _services.AutoRunners.OfType<AutomaticGraphicSymbolCacheCreator>().Single();
        var environment = _services.EnvironmentFactory.Create(_application.Host.CreateEnvironment());

        // With default settings the runner must build nothing.
        runner.Run(environment, new CadAutoRunSettings());
        Assert.False(File.Exists(metaDataFile));

        // Run again with the generator asked for, on the same environment; this time the metadata
        // file must appear.
        runner.Run(environment, new CadAutoRunSettings { RunGraphicSymbolCacheGenerator = true });
        Assert.Equal(new GraphicSymbolMetaData("Tee", "Fittings"), _services.CacheManager.LoadMetaData(metaDataFile));
    }

    private string Drawing(string name, GraphicSymbolMetaData metaData)
    {
        var path = Path.Combine(_dataFolder, name);
        // The file is created empty before it is opened; only the metadata written next is read by
        // the tests.
        File.WriteAllText(path, string.Empty);
        var document = _application.Host.DocManager.Open(path);
        // The document stays open; Writing_again_replaces_the_stored_metadata relies on that when
        // it takes Documents[^1].
        _services.Writer.Write(_application.Host.OpenCadObjectService, document, metaData);
        return path;
    }

    private CadDbObjectBase OpenSymbol(string path, OpenMode openMode)
    {
        var service = _application.Host.OpenCadObjectService;
        Assert.True(_application.Host.DocManager.TryReadDatabase(path, out var database));
        // The root dictionary is opened only to find the named object and is closed when the
        // method returns; the returned object stays open and the caller must Close it.
        using var root = service.OpenDictionaryOrThrow(database.Get(), OpenMode.ForRead);
        // The metadata object is stored under the name GraphicSymbolMetaData.
        Assert.True(service.TryOpenObjectByName("GraphicSymbolMetaData", root.Object, openMode, out CadDbObjectBase? symbol));
        return symbol!;
    }

    public void Dispose()
    {
        // The lifetime is ended before the application it was created from.
        _lifetime.Dispose();
        _application.Dispose();
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}

internal sealed class SymbolServices : ISymbolServicesSink
{
    /// <summary>
    /// Null until Take runs; each property is then set once from the catcher.
    /// </summary>
    public IGraphicSymbolMetaDataReader Reader { get; private set; } = null!;

    public IGraphicSymbolMetaDataWriter Writer { get; private set; } = null!;

    public IConcurrentGraphicSymbolCacheCreator Creator { get; private set; } = null!;

    public IGraphicSymbolMetaDataCacheManager CacheManager { get; private set; } = null!;

    public IReadOnlyList<ICadAutoRunner> AutoRunners { get; private set; } = null!;

    public IConcurrentCadEnvironmentFactory EnvironmentFactory { get; private set; } = null!;

    public IProgramGraphicSymbolsFolderProvider ProgramFolders { get; private set; } = null!;

    public void Take(SymbolServicesCatcher catcher)
    {
        (Reader, Writer, Creator, CacheManager) = (catcher.Reader, catcher.Writer, catcher.Creator, catcher.CacheManager);
        (AutoRunners, EnvironmentFactory, ProgramFolders) = (catcher.AutoRunners, catcher.EnvironmentFactory, catcher.ProgramFolders);
    }
}

/// <summary>
/// Lets the catcher depend on an interface while the test registers its own SymbolServices instance
/// for it.
/// </summary>
internal interface ISymbolServicesSink
{
    void Take(SymbolServicesCatcher catcher);
}

internal sealed class SymbolServicesCatcher
{
    /// <summary>
    /// Every service is a constructor dependency, so building the catcher resolves them all from
    /// the lifetime.
    /// </summary>
    public SymbolServicesCatcher(ISymbolServicesSink sink, IGraphicSymbolMetaDataReader reader, IGraphicSymbolMetaDataWriter writer,
        IConcurrentGraphicSymbolCacheCreator creator, IGraphicSymbolMetaDataCacheManager cacheManager,
        IReadOnlyList<ICadAutoRunner> autoRunners, IConcurrentCadEnvironmentFactory environmentFactory, IProgramGraphicSymbolsFolderProvider programFolders)
    {
        (Reader, Writer, Creator, CacheManager) = (reader, writer, creator, cacheManager);
        (AutoRunners, EnvironmentFactory, ProgramFolders) = (autoRunners, environmentFactory, programFolders);
        // Called last: Take reads the catcher's properties, which would still be null if it ran
        // before the assignments above.
        sink.Take(this);
    }

    public IGraphicSymbolMetaDataReader Reader { get; }

    public IGraphicSymbolMetaDataWriter Writer { get; }

    public IConcurrentGraphicSymbolCacheCreator Creator { get; }

    public IGraphicSymbolMetaDataCacheManager CacheManager { get; }

    public IReadOnlyList<ICadAutoRunner> AutoRunners { get; }

    public IConcurrentCadEnvironmentFactory EnvironmentFactory { get; }

    public IProgramGraphicSymbolsFolderProvider ProgramFolders { get; }
}
