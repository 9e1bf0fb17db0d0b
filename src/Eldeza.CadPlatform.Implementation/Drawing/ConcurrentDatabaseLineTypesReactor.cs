/*
 * Loads line types into each CAD database as it is attached to a project, and keeps a per-database
 * cache of its line-type ids in step with attach and detach. On attach, the line types are loaded
 * under a document lock with undo recording disabled. A warning is published if loading fails, and
 * the ids are then read and cached by database id whatever the load result was. On detach, the
 * cache entry is removed. One instance lives per project lifetime scope, so the single-warning
 * flag is shared by every database of that project.
 */
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Drawing;
using Eldeza.CadPlatform.Implementation.Resources;
using Eldeza.CadPlatform.Services;
using Eldeza.CadViewDocuments;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.EventBroker;
using Eldeza.Threading;

namespace Eldeza.CadPlatform.Implementation.Drawing;

/// <summary>
///    Reactor for reacting to concurrent database's attach and detach to load/unload database's line types.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDatabaseLineTypesReactor : IConcurrentDatabaseAttachReactor, IConcurrentDatabaseDetachReactor
{
   #region Fields

   private readonly IConcurrentLineTypeLoader _lineTypeLoader;

   private readonly IConcurrentLineTypeIdsCache _lineTypeIdsCache;

   private readonly IConcurrentEventPublisher _eventPublisher;

   /// <summary>
   /// Set to 1 by the first load failure. It is read and written only through Interlocked, so
   /// concurrent attaches publish at most one warning per instance.
   /// </summary>
   private int _loadFailureNotified;

   #endregion Fields
   #region Construction and destruction

   public ConcurrentDatabaseLineTypesReactor(IConcurrentLineTypeLoader lineTypeLoader, IConcurrentLineTypeIdsCache lineTypeIdsCache, IConcurrentEventPublisher eventPublisher)
   {
      Guard.ThrowIf.Argument.IsNull(eventPublisher);
      Guard.ThrowIf.Argument.IsNull(lineTypeIdsCache);
      Guard.ThrowIf.Argument.IsNull(lineTypeLoader);

      _lineTypeLoader   = lineTypeLoader;
      _lineTypeIdsCache = lineTypeIdsCache;
      _eventPublisher   = eventPublisher;
   }

   #endregion Construction and destruction
   #region Overrides of IConcurrentDatabaseAttachReactor

   public void DatabaseAttached(CadEnvironment cadEnvironment,
                                CadDatabaseCookie database,
                                DwgViewDocumentReference documentReference)
   {
      Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, "cadEnvironment");
      Guard.ThrowIf.Argument.IsNull(database);

      // A failed load does not stop the attach: the warning is raised and the ids are still read
      // and cached below.
      if (!TryLoadLineTypes(cadEnvironment, database))
      {
         NotifyLoadFailureOnce();
      }

      // This runs after TryLoadLineTypes has returned and disposed its lock and undo-suppression
      // scopes, so the ids are read outside them. Set stores the ids under database.Id.
      _lineTypeIdsCache.Set(database.Id, DatabaseLineTypeIds.Read(cadEnvironment.OpenCadObjectService, database));
   }

   private bool TryLoadLineTypes(CadEnvironment cadEnvironment, CadDatabaseCookie database)
   {
      // The null-conditional yields no lock when the database has no open document. A using
      // declaration over null is allowed and disposes nothing.
      using var lockedDocumentCookie = cadEnvironment.DocManager.Document(database)?.LockIt();

      // This is declared after the lock, and using declarations dispose in reverse order, so undo
      // recording is restored before the document lock is released.
      using var _ = database.DisableUndoRecording();

      return _lineTypeLoader.TryLoadLineTypes(database);
   }

   private void NotifyLoadFailureOnce()
   {
      // Exchange returns the previous value, so only the first caller sees 0. Later failures, from
      // any thread, publish nothing for the life of this instance.
      if (Interlocked.Exchange(ref _loadFailureNotified, 1) == 0)
      {
         _eventPublisher.PublishNotification(Strings.CouldNotLoadLineTypes, NotificationLevel.Warning);
      }
   }

   public void DatabaseWillBeDetached(CadEnvironment cadEnvironment, CadDatabaseCookie database, ViewId viewId)
   {
      Guard.ThrowIf.Argument.IsNull(database);

      // Only the cache entry is removed; nothing is unloaded from the database here.
      _lineTypeIdsCache.Remove(database.Id);
   }

   #endregion Overrides of IConcurrentDatabaseAttachReactor&IConcurrentDatabaseDetachReactor
}
