/*
 * Keeps IFC model information for a project in memory, keyed by imported IFC project id, and
 * mirrors it to a JSON file under the project's Ifc folder. The constructor loads the file once;
 * later reads come only from the dictionary, and each real change rewrites the whole file and
 * publishes an IfcModelInfoUpdatedEventArgs. Dictionary access goes through one lock, so callers
 * on different threads see a consistent state. Load and save failures become user notifications,
 * and some of them switch persistence off for this instance, after which changes stay in memory
 * only.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Eldeza.CadProjectDemo.Commands.Ifc.EventArgs;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.Notification;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.EventBroker;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIfcModelInfoStorage : IConcurrentIfcModelInfoStorage
{
#region Ctor

    private const string StorageFolderName = "Ifc";
    private const string StorageFileName = "IfcModelsInfo.json";

    public ConcurrentIfcModelInfoStorage(ILifetime lifetime,
                                         IProjectLocation projectLocation,
                                         IFactory<string, IIfcModelInfoEntriesStorage> modelInfoStorageFactory,
                                         IConcurrentEventPublisher eventPublisher)
    {
        ThrowIf.Argument.IsNull(lifetime);
        ThrowIf.Argument.IsNull(projectLocation);
        ThrowIf.Argument.IsNull(modelInfoStorageFactory);
        ThrowIf.Argument.IsNull(eventPublisher);

        // For a project directory P the file path becomes P/Ifc/IfcModelsInfo.json, using the
        // platform's separator.
        var directory = Path.Combine(projectLocation.Directory, StorageFolderName);

        _storageFilePath = Path.Combine(directory, StorageFileName);

        _modelInfoEntriesStorage = modelInfoStorageFactory.Create(lifetime, _storageFilePath);
        _eventPublisher = eventPublisher;
        // Must run last: LoadDataFromFile uses the entries storage, the event publisher and the
        // file path assigned above.
        _ifcModelInfosByProjectId = LoadDataFromFile();
    }

#endregion


#region Interface IConcurrentIfcModelInfoStorage

    public bool TryGetModelInfoByProjectId(ImportedIfcProjectId ifcProjectId, [MaybeNullWhen(false)] out IfcModelInfo ifcModelInfo)
    {
        lock (_syncRoot)
        {
            return _ifcModelInfosByProjectId.TryGetValue(ifcProjectId, out ifcModelInfo);
        }
    }

    public void AddOrUpdateModelInfo(IfcModelInfo newInfo)
    {
        ThrowIf.Argument.IsNull(newInfo);

        lock (_syncRoot)
        {
            // An identical info already stored is a no-op: no file write and no event.
            if (_ifcModelInfosByProjectId.TryGetValue(newInfo.IfcProjectId, out var existingInfo) && existingInfo.Equals(newInfo))
            {
                return;
            }

            _ifcModelInfosByProjectId[newInfo.IfcProjectId] = newInfo;
            // Saving inside the lock keeps two writers from interleaving file writes; the
            // dictionary is already updated, so a save that throws leaves the new value in memory
            // but publishes no event.
            TrySaveIfcModelInfo();
        }

        // Published after the lock is released, so event handlers never run while other threads
        // are blocked on it.
        _eventPublisher.Publish(typeof(object), new IfcModelInfoUpdatedEventArgs(newInfo));
    }

    public ConstantList<IfcModelInfo> GetStoredInfos()
    {
        lock (_syncRoot)
        {
            // Built while the lock is held, so it reflects one consistent state of the dictionary.
            return _ifcModelInfosByProjectId.Values.ToConstantList();
        }
    }

#endregion


#region Implementation

    /// <summary>
    /// Only IfcModelInfoEntriesFileException is handled here; any other exception from loading
    /// propagates out of the constructor. After a handled failure the storage starts empty.
    /// </summary>
    private Dictionary<ImportedIfcProjectId, IfcModelInfo> LoadDataFromFile()
    {
        try
        {
            var loadedEntries = _modelInfoEntriesStorage.LoadEntriesFromFile();
            var loadedInfos = CreateInfosFromEntries(loadedEntries);
            return loadedInfos;
        }
        catch (IfcModelInfoEntriesFileException exception)
        {
            HandleLoadException(exception);
            return new Dictionary<ImportedIfcProjectId, IfcModelInfo>();
        }
    }

    private void TrySaveIfcModelInfo()
    {
        // Once disabled, every save attempt only warns the user again and leaves the file
        // untouched.
        if (!_persistenceEnabled)
        {
            _eventPublisher.PublishNotification(Strings.IfcModelPersistenceDisabled(_storageFilePath), NotificationLevel.Warning);

            return;
        }

        try
        {
            var entriesToSave = CreateEntriesFromInfos(_ifcModelInfosByProjectId.Values);
            _modelInfoEntriesStorage.SaveEntriesToFile(entriesToSave);
        }
        catch (IfcModelInfoEntriesFileException exception)
        {
            HandleSaveException(exception);
        }
    }

    private void HandleLoadException(IfcModelInfoEntriesFileException exception)
    {
        var reason = exception.ExceptionReason;

        // A corrupted file is reported and deleted, and the storage starts empty; an inaccessible
        // file disables persistence, since later saves would hit the same file.
        switch (reason)
        {
            case IfcModelInfoEntriesFileExceptionReason.FileCorrupted:
                _eventPublisher.PublishNotification(Strings.IfcModelInfoFileCorrupted(_storageFilePath), NotificationLevel.Error);
                TryDeleteCorruptFile();
                break;
            case IfcModelInfoEntriesFileExceptionReason.FileNotAccessible:
                _eventPublisher.PublishNotification(Strings.IfcModelPersistenceDisabled(_storageFilePath), NotificationLevel.Error);
                _persistenceEnabled = false;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
        }
    }

    private void HandleSaveException(IfcModelInfoEntriesFileException exception)
    {
        var reason = exception.ExceptionReason;

        // On write, corruption is not handled: it is rethrown wrapped in
        // InvalidOperationException, while an inaccessible file only notifies the user and leaves
        // persistence enabled, so the next change tries the write again.
        switch (reason)
        {
            case IfcModelInfoEntriesFileExceptionReason.FileCorrupted:
                throw new InvalidOperationException("Ifc model info file corrupted on write", exception);
            case IfcModelInfoEntriesFileExceptionReason.FileNotAccessible:
                _eventPublisher.PublishNotification(Strings.IfcModelInfoFileNotAccessibleOnWrite(_storageFilePath), NotificationLevel.Error);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
        }
    }

    private static IEnumerable<IfcModelInfoEntry> CreateEntriesFromInfos(IEnumerable<IfcModelInfo> infos)
    {
        return infos.Select(IfcModelInfoConverter.ConvertToEntry);
    }

    /// <summary>
    /// Entries that fail conversion or repeat an already seen project id are dropped, and the first
    /// entry for an id wins. For entries A (id 1), B (id 1) and an unconvertible C, the result
    /// holds only A and one warning is published for the whole batch.
    /// </summary>
    private Dictionary<ImportedIfcProjectId, IfcModelInfo> CreateInfosFromEntries(ReadOnlyList<IfcModelInfoEntry> entries)
    {
        var ifcModelInfosByProject = new Dictionary<ImportedIfcProjectId, IfcModelInfo>(entries.Count);
        var foundInvalidEntries = false;

        foreach (var entry in entries)
        {
            if (!IfcModelInfoConverter.TryConvertFromEntry(entry, out var info))
            {
                foundInvalidEntries = true;

                continue;
            }

            var isAdded = ifcModelInfosByProject.TryAdd(info.IfcProjectId, info);

            if (!isAdded)
            {
                foundInvalidEntries = true;
            }
        }

        if (foundInvalidEntries)
        {
            _eventPublisher.PublishNotification(Strings.InvalidIfcModelInfoEntriesSkipped, NotificationLevel.Warning);
        }

        return ifcModelInfosByProject;
    }

    /// <summary>
    /// If the corrupt file cannot be deleted, persistence is switched off, so no later save touches
    /// it.
    /// </summary>
    private void TryDeleteCorruptFile()
    {
        try
        {
            _modelInfoEntriesStorage.DeleteFile();
        }
        catch (IfcModelInfoEntriesFileException)
        {
            _eventPublisher.PublishNotification(Strings.IfcModelInfoCorruptFileDeleteFailed(_storageFilePath), NotificationLevel.Error);
            _persistenceEnabled = false;
        }
    }

#endregion


#region Fields

    /// <summary>
    /// Guards _ifcModelInfosByProjectId; _persistenceEnabled is written only during construction.
    /// </summary>
    private readonly object _syncRoot = new();
    private readonly string _storageFilePath;
    private readonly IIfcModelInfoEntriesStorage _modelInfoEntriesStorage;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly Dictionary<ImportedIfcProjectId, IfcModelInfo> _ifcModelInfosByProjectId;

    private bool _persistenceEnabled = true;

#endregion
}
