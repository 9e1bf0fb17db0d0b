/*
 * Keeps at most one warning that lists by name every outdated leader template in the project,
 * rather than one message per template. The list is rebuilt under a lock in the constructor and on
 * every data cache change event. The warning is hidden and shown again only when a hash of the
 * names changes. Its resolve action sends one command to convert the leader templates, and
 * disposal hides the warning and stops further updates.
 */
using System.ComponentModel;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Scaffolding;

namespace Eldeza.ProjectErrorsNotification;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class
    ConcurrentOutdatedLeaderTemplatesNotifier : BaseDisposable,
    IConcurrentEventSubscriber<IDataCacheEntry<IProjectOutdatedLeaderTemplatesData>, AnyLevelDataCacheChangedEventArgs,
        ILoopPublishStrategy, IAnyThreadExecutorStrategy>
{
    /// <summary>
    /// Null while no warning is shown; otherwise it holds the hash of the names the warning lists
    /// and the handle that hides the warning.
    /// </summary>
    private NotificationData? _messageCookie;

    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentNotificationLog _notificationLog;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    private readonly object _syncRoot = new();

    private bool _isFreed;

    public ConcurrentOutdatedLeaderTemplatesNotifier(IConcurrentClientRepository clientRepository,
        IConcurrentNotificationLog notificationLog, IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));

        _clientRepository = clientRepository;
        _notificationLog = notificationLog;
        _commandsClient = commandsClient;

        UpdateNotifications();
    }

    public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        UpdateNotifications();

        return Task.CompletedTask;
    }

    private void UpdateNotifications()
    {
        lock (_syncRoot)
        {
            if (_isFreed)
            {
                return;
            }

            IProjectOutdatedLeaderTemplatesData allData = _clientRepository.GetProjectOutdatedLeaderTemplatesData();

            // The capacity is the entry count, but entries whose data cannot be read are skipped,
            // so the list may be shorter.
            ConstantList<string>.Builder builder =
                ConstantList.CreateBuilder<string>(allData.OutdatedLeaderTemplates.Count);

            foreach (IDataCacheEntry<IOutdatedLeaderTemplateData> outdatedLeaderTemplatesData in allData
                         .OutdatedLeaderTemplates)
            {
                if (outdatedLeaderTemplatesData.TryGetData(out IOutdatedLeaderTemplateData? data))
                {
                    builder.Add(data.Name);
                }
            }

            ConstantList<string> outdatedLeaderTemplatesNames = builder.MoveToConstant();

            int dataHashCode = GetDataHashCode(outdatedLeaderTemplatesNames.AsEnumerable());
            // With names [A, B] shown, an event that yields [B, A] gives the same hash and returns
            // here, leaving the warning as it is; [A] gives a different hash, so the old warning
            // is hidden below and a new one is shown.
            if (_messageCookie.HasValue)
            {
                if (_messageCookie.Value.DataHashCode == dataHashCode)
                {
                    return;
                }

                _messageCookie.Value.Hideable.Dispose();
            }

            // An empty list leaves no warning: any old one was hidden above, and clearing the
            // cookie also makes a pending resolve action do nothing.
            if (outdatedLeaderTemplatesNames.IsEmpty)
            {
                _messageCookie = null;
                return;
            }

            IHideable cookie = ShowNotification(outdatedLeaderTemplatesNames);
            _messageCookie = new NotificationData(dataHashCode, cookie);
        }
    }

    private int GetDataHashCode(IEnumerable<string> data)
    {
        // Sums ordinal string hashes starting from 0, so the result ignores order and an empty
        // list gives 0.
        return data.Aggregate(0, (hashCode, name) => hashCode + name.GetHashCode(StringComparison.Ordinal));
    }

    private IHideable ShowNotification(ConstantList<string> outdatedLeaderTemplatesNames)
    {
        var message = new OngoingNotificationMessage(
            Resources.Strings.LeaderTemplatesWithMultipleLeaderInstancesDetected(
                JoinTemplatesNames(outdatedLeaderTemplatesNames)),
            NotificationLevel.Warning,
            DateTime.Now,
            new NotificationMessageResolveAction(() =>
            {
                lock (_syncRoot)
                {
                    // Checked under the same lock so that a click after disposal, or after no
                    // templates are outdated any more, sends no command.
                    if (_messageCookie is not null)
                    {
                        _commandsClient.SendCommand(new Editor.Basic.Events.Leaders.ConvertLeaderTemplatesCommand());
                    }
                }
            }, Resources.Strings.UpdateAll, Resources.Images.UpdateAll));

        return _notificationLog.ShowOngoingMessage(message);
    }

    [Localizable(false)]
    private string JoinTemplatesNames(ConstantList<string> outdatedLeaderTemplatesNames)
    {
        // Quotes each name and separates them with ", ", so A and B give "A", "B".
        return string.Join(", ", outdatedLeaderTemplatesNames.AsEnumerable().Select(name => $"\"{name}\""));
    }

    protected override void FreeManagedResources()
    {
        // Holding the lock means a concurrent update cannot show a warning between hiding it and
        // clearing the cookie.
        lock (_syncRoot)
        {
            _isFreed = true;
            _messageCookie?.Hideable.Dispose();
            _messageCookie = null;
        }
    }

    private readonly record struct NotificationData(int DataHashCode, IHideable Hideable);
}
