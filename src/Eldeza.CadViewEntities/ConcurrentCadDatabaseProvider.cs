/*
 * Keeps one cached DWG database per project directory, opening or creating it in a ProjectDWGCache
 * subfolder on the first request and reusing its id afterwards. When a drawing closes, each
 * tracked project containing that path is checked. A project's database is written back and
 * released only when no open document still lies under the project directory. The dictionary maps
 * a project directory to its database id and cache file path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentCadDatabaseProvider:
  IConcurrentCadDatabaseManager, IConcurrentCadDatabaseProvider
{
  private const string CachedDWGDirectoryName = "ProjectDWGCache";
  private const string CachedDWGName = "Graphic.dwg";
  private const string ParentDirectory = "..";
  private static readonly string ParentDirectoryPrefix = ParentDirectory + Path.DirectorySeparatorChar;
  private readonly Dictionary<string, (CadDatabaseId, string)> _projectDatabases = new();

  public CadDatabaseId GetOrCreateDatabase(
    IProjectLocation projectLocation, DocManager databaseOpener)
  {
    Guard.ThrowIf.Argument.IsNull(projectLocation, nameof(projectLocation));

    // The key is the directory string exactly as given, so two spellings of the same folder get
    // separate entries.
    if (_projectDatabases.TryGetValue(projectLocation.Directory, out (CadDatabaseId, string) existing))
    {
      return existing.Item1;
    }

    string cachedDWGDirectory = Path.Combine(projectLocation.Directory, CachedDWGDirectoryName);
    // CreateDirectory has no effect when the folder already exists.
    Directory.CreateDirectory(cachedDWGDirectory);
    string cachedDWGPath = Path.Combine(cachedDWGDirectory, CachedDWGName);

    CadDatabaseId databaseId = databaseOpener.OpenOrCreateDatabase(cachedDWGPath);
    // The entry is registered only after the open returns, so an open that throws leaves no entry.
    _projectDatabases.Add(projectLocation.Directory, (databaseId, cachedDWGPath));

    return databaseId;
  }

  public void DatabaseClosed(
    DocManager docManager, CadDatabaseProvider databaseProvider, string databasePath)
  {
    Guard.ThrowIf.Argument.IsNull(databasePath, nameof(databasePath));

    // The file names of the open documents are collected once, before the loop, and reused for
    // every project.
    List<string> openDocuments = docManager.GetDocuments().Select(d => d.FileName).ToList();

    foreach (string projectDirectory in _projectDatabases.Keys)
    {
      if (IsUnderDirectory(databasePath, projectDirectory))
      {
        CloseDatabaseIfPossible(docManager, databaseProvider, openDocuments, projectDirectory);
      }
    }
  }

  private void CloseDatabaseIfPossible(
    DocManager docManager, CadDatabaseProvider databaseProvider,
    ReadOnlyList<string> openDocuments, string projectPath)
  {
    // Any open document inside the project keeps its database open. This includes the closing
    // drawing itself if the document manager still lists it.
    foreach (string openDocument in openDocuments)
    {
      if (IsUnderDirectory(openDocument, projectPath))
      {
        return;
      }
    }

    if (_projectDatabases.Remove(projectPath, out (CadDatabaseId, string) pair))
    {
      string databasePath = pair.Item2;

      // If the provider cannot supply the database, the entry has already been removed and nothing
      // is written.
      if (databaseProvider.TryProvide(pair.Item1, out CadDatabaseCookie databaseCookie))
      {
        docManager.WriteAndReleaseDatabase(databaseCookie, databasePath);
      }
    }
  }

  /// <summary>
  /// Tests containment by relative path. For directory /p, the path /p/a/b.dwg gives a/b.dwg
  /// (inside), /q/c.dwg gives ../q/c.dwg (outside), and /p itself gives . (inside). A path on
  /// another root stays rooted and counts as outside. Matching ".." plus a separator still treats a
  /// name such as ..x as inside.
  /// </summary>
  private static bool IsUnderDirectory(string path, string directoryPath)
  {
    string relativePath = Path.GetRelativePath(directoryPath, path);

    if (Path.IsPathRooted(relativePath))
    {
      return false;
    }

    return relativePath != ParentDirectory &&
      !relativePath.StartsWith(ParentDirectoryPrefix, StringComparison.Ordinal);
  }
}
