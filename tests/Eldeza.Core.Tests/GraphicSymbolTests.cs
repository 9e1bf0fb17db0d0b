/*
 * Exercises the graphic symbol parts. The folder provider is built over a temp root that serves as
 * the project folder and the app folder, and the validator compares file write times. The metadata
 * manager saves and loads metadata, the global file cache gives nothing for a stale cache, and the
 * in-memory cache publishes change events to a recording Publisher. Each test instance gets its
 * own temp subfolder, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Eldeza.Application;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.EventBroker;
using Eldeza.GraphicSymbol;
using Eldeza.GraphicSymbol.EventArgs;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.GraphicSymbol: where a symbol's cache lives, when it is current, its metadata file, and the in-memory cache.
/// </summary>
public sealed class GraphicSymbolTests : IDisposable
{
    private readonly string _root = Directory.CreateTempSubdirectory("gs").FullName;
    private readonly Publisher _publisher = new();

    public void Dispose() => Directory.Delete(_root, true);

    /// <summary>
    /// The model folder comes from the project's directory, the root, and the program folder from
    /// the app's common settings folder, root/app.
    /// </summary>
    private GraphicSymbolFolderProvider Folders() => new(
        new ModelGraphicSymbolsFoldersProvider(new Project(_root), new ProjectGraphicSymbolsFoldersProvider()),
        new ProgramGraphicSymbolsFolderProvider(new AppInfo(Path.Combine(_root, "app"))));

    /// <summary>
    /// Creates the parent folders, writes a one-character file and sets its write time, so tests
    /// can arrange files older or newer than one another.
    /// </summary>
    private string Write(string path, DateTime time)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, "x");
        File.SetLastWriteTime(path, time);
        return path;
    }

    [Fact]
    public void ModelSymbolsKeepTheirCacheBesideThemAndProgramSymbolsInTheGlobalCache()
    {
        var folders = Folders();
        // A relative drawing name resolves under the project's ModelUgoBase folder, and its
        // metadata folder beside it is named after the file without its extension.
        Assert.Equal(Path.Combine(_root, "ModelUgoBase", "Valve"), folders.GetMetadataFolder("Valve.dwg"));
        // A program symbol's metadata goes under app/GraphicSymbolsCache, mirroring its
        // ProgramUgoBase path.
        Assert.Equal(Path.Combine(_root, "app", "GraphicSymbolsCache", "ProgramUgoBase", "Valve"),
            folders.GetMetadataFolder(Path.Combine(_root, "app", "ProgramUgoBase", "Valve.dwg")));
    }

    [Fact]
    public void CacheIsCurrentOnlyWhileMetadataAndPreviewAreNotOlderThanTheDrawing()
    {
        var validator = new GraphicSymbolCacheValidator();
        var now = DateTime.Now;
        var dwg = Write(Path.Combine(_root, "a.dwg"), now);
        var meta = Write(Path.Combine(_root, "m.json"), now);
        var preview = Write(Path.Combine(_root, "p.bmp"), now.AddMinutes(-1));

        // A preview one minute older than the drawing is not current; at the same time it is, so
        // "not older" is enough.
        Assert.False(validator.IsUpToDate(dwg, meta, preview));
        File.SetLastWriteTime(preview, now);
        Assert.True(validator.IsUpToDate(dwg, meta, preview));
        // A missing preview makes the cache not current, while a missing drawing throws instead.
        Assert.False(validator.IsUpToDate(dwg, meta, preview + "missing"));
        Assert.Throws<ArgumentException>(() => validator.IsUpToDate(dwg + "missing", meta, preview));
    }

    [Fact]
    public void FileCacheGivesNothingForAStaleCache()
    {
        var folders = Folders();
        var dwg = Write(Path.Combine(_root, "ModelUgoBase", "Valve.dwg"), DateTime.Now);
        var metaData = new GraphicSymbolMetaDataCacheManager();
        // The path argument is evaluated first, so Write creates the folder and a placeholder file
        // before SaveMetaData writes the metadata into it. No preview file is created.
        metaData.SaveMetaData(new GraphicSymbolMetaData("d", "c"),
            Write(Path.Combine(folders.GetMetadataFolder(dwg), GraphicSymbolConstants.MetaDataFileName), DateTime.Now));
        using var accessor = new ConcurrentAccessor();
        var cache = new GraphicSymbolGlobalFileCache(folders, new GraphicSymbolCacheValidator(), metaData, accessor);

        Assert.False(cache.TryProvide(dwg, out _));
    }

    [Fact]
    public void MetaDataIsReadBackAsSavedAndAFileOfNullIsRefused()
    {
        var manager = new GraphicSymbolMetaDataCacheManager();
        var file = Path.Combine(_root, GraphicSymbolConstants.MetaDataFileName);
        manager.SaveMetaData(new GraphicSymbolMetaData("Valve", "Fittings"), file);

        // The assertion holds only if GraphicSymbolMetaData equality ignores letter case.
        Assert.Equal(new GraphicSymbolMetaData("VALVE", "fittings"), manager.LoadMetaData(file));
        // The JSON literal null must not load as metadata.
        File.WriteAllText(file, "null");
        Assert.ThrowsAny<Exception>(() => manager.LoadMetaData(file));
    }

    [Fact]
    public void InMemoryCacheKeysModelSymbolsByFullPathAndTellsReplacementsAndRemovals()
    {
        var folders = Folders();
        using var accessor = new ConcurrentAccessor();
        using var cache = new ConcurrentGraphicSymbolDataInMemoryCache(new GraphicSymbolGlobalFileCache(folders,
            new GraphicSymbolCacheValidator(), new GraphicSymbolMetaDataCacheManager(), accessor), _publisher, folders);
        // Model symbols are keyed by their full path inside the model folder, although they are
        // added with a relative name.
        var fullPath = Path.Combine(folders.ModelFolder, "Valve.dwg");

        cache.AddOrUpdate(new GraphicSymbolData("Valve", "Old", "Valve.dwg", null));
        cache.AddOrUpdate(new GraphicSymbolData("Valve", "New", "Valve.dwg", null));
        Assert.True(cache.TryGetGraphicSymbolByPath(fullPath, out var data));
        Assert.Equal("New", data.Hierarchy);
        // Published[0] comes from the first add; the second add of the same symbol is a
        // replacement, reported with the old hierarchy and the full path.
        var replaced = Assert.IsType<GraphicSymbolDataInMemoryCacheChangedEventArgs>(_publisher.Published[1]);
        Assert.Equal(("Old", fullPath), (replaced.OldHierarchy, replaced.OldPath));

        // Removal arrives as a raised event rather than a direct call, and the resulting change
        // event carries null Data.
        cache.OnRaise(EventPack.Create(new EventMessage<GraphicSymbolRemovedEventArgs>(new(fullPath))));
        Assert.False(cache.TryGetGraphicSymbolByPath("Valve.dwg", out _));
        Assert.Null(Assert.IsType<GraphicSymbolDataInMemoryCacheChangedEventArgs>(_publisher.Published[2]).Data);
    }

    /// <summary>
    /// Records every published argument in order and ignores the target type, so tests can index
    /// the events.
    /// </summary>
    private sealed class Publisher : IConcurrentEventPublisher
    {
        public List<EventArgs> Published { get; } = new();
        public void Publish(Type targetType, EventArgs args) => Published.Add(args);
        public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList) => Published.AddRange(argsList);
    }

    private sealed record Project(string Directory) : IProjectLocation
    {
        /// <summary>
        /// Places the project file in the root, making the root the project's directory.
        /// </summary>
        public string FullPath => System.IO.Path.Combine(Directory, "p.prj");
    }

    private sealed record AppInfo(string LocalAppDataFolder) : IApplicationInformation
    {
        public string ProductName => "Eldeza";
        public string ProductVersion => "1";
        public string BranchVersion => "1";
        /// <summary>
        /// Returns root/app as the common settings folder, under which the program cache folder
        /// lies.
        /// </summary>
        public string GetCommonSettingsFolder() => LocalAppDataFolder;
    }
}
