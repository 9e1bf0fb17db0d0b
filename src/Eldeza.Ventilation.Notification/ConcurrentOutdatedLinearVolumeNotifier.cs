/*
 * Keeps at most one ongoing warning that names every product with outdated linear volume data, and
 * offers an update-all action that sends a command for those products' model ids. The warning is
 * rebuilt from scratch in the constructor and after every top-level cache change event. Each
 * rebuild hides the previous warning before deciding whether a new one is needed. A single lock
 * guards both the rebuild and the resolve action, because both read or replace the current cookie,
 * which holds the listed ids together with the handle that hides the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Scaffolding;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Eldeza.Ventilation.Notification.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.Ventilation.Notification;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentOutdatedLinearVolumeNotifier
    : BaseDisposable,
        IConcurrentEventSubscriber<IDataCacheEntry<OutdatedLinearVolumeData>, TopLevelDataCacheChangedEventArgs,
            ILoopPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly object _syncRoot = new();
    /// <summary>
    /// Null when no outdated volumes were found at the last rebuild; the resolve action and
    /// disposal both treat null as nothing to do.
    /// </summary>
    private MessageCookie<ModelId>? _messageCookie;

    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentNotificationLog _notificationLog;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    public ConcurrentOutdatedLinearVolumeNotifier(
        IConcurrentClientRepository clientRepository,
        IConcurrentNotificationLog notificationLog,
        IConcurrentRepositoryCommandsClient commandsClient)
    {
        ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));

        _clientRepository = clientRepository;
        _notificationLog = notificationLog;
        _commandsClient = commandsClient;

        UpdateNotifications();
    }

    public Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        UpdateNotifications();

        return Task.CompletedTask;
    }

    private void UpdateNotifications()
    {
        lock (_syncRoot)
        {
            // The old warning is hidden first, so a rebuild never leaves the previous message
            // showing alongside the new one.
            _messageCookie?.Hideable.Dispose();

            var incorrectProductNames = new List<string>();
            var incorrectProductIds = ConstantList.CreateBuilder<ModelId>();

            foreach (var volumeCacheEntry in _clientRepository.GetProjectOutdatedLinearVolumeData().OutdatedLinearVolumes)
            {
                // Entries whose data cannot be read are skipped entirely, so neither their name
                // nor their model id is listed.
                if (volumeCacheEntry.TryGetData(out var volumeData))
                {
                    incorrectProductNames.Add(volumeData.Name);
                    incorrectProductIds.Add(volumeCacheEntry.Id.DataObjectId.ModelId);
                }
            }

            // Names and ids are added in pairs inside the same branch, so the two lists stay
            // index-aligned.
            ThrowIf.Postcondition.Failed(incorrectProductNames.Count == incorrectProductIds.Count,
                $"{nameof(incorrectProductNames)}.Count != {nameof(incorrectProductIds)}.Count");

            if (incorrectProductIds.Count == 0)
            {
                _messageCookie = null;
                return;
            }

            var notification = ShowNotification(GetMessage(incorrectProductNames));
            _messageCookie = new MessageCookie<ModelId>(incorrectProductIds.MoveToConstant(), notification);
        }
    }

    private static string GetMessage(IReadOnlyList<string> volumeCacheEntries)
    {
        // Each name is quoted and the names are comma-joined, so names A and B become "A", "B"
        // before being placed into the localized text.
        string formatted = string.Join(", ", volumeCacheEntries.Select(name => "\"" + name + "\""));
        return Strings.OutdatedLinearVolumesDetected(formatted);
    }

    private IHideable ShowNotification(string message)
    {
        var notification = new OngoingNotificationMessage(
            message,
            NotificationLevel.Warning,
            DateTime.Now,
            new NotificationMessageResolveAction(
                () =>
                {
                    lock (_syncRoot)
                    {
                        // The cookie is read when the action runs, not when the message is
                        // created, so the command carries the ids from the latest rebuild; if the
                        // cookie has been cleared, no command is sent.
                        if (_messageCookie != null)
                        {
                            _commandsClient.SendCommand(
                                new UpdateLinearVolumeCommand(_messageCookie.Data));
                        }
                    }
                },
                Strings.UpdateAll, Images.UpdateAll));

        return _notificationLog.ShowOngoingMessage(notification);
    }

    protected override void FreeManagedResources()
    {
        _messageCookie?.Hideable.Dispose();
    }
}
