using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Guard;
using Prisarix.Scaffolding;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Eldeza.ProjectErrorsNotification;

/// <summary>
/// Base class: maintains a set of error notifications about data entries that directly participate in cyclic
/// dependency. One notification is shown for each name involved in the cycle.
/// </summary>
/// <typeparam name="TData">Type of data that can be directly involved in cyclic dependency.</typeparam>
/// <typeparam name="TProjectData">Type of project data that comprise cyclic dependencies.</typeparam>
internal abstract class ConcurrentCyclicDependenciesNotifier<TData, TProjectData> : BaseDisposable,
    IConcurrentEventSubscriber<IDataCacheEntry<TProjectData>,
        TopLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
    where TData : class
    where TProjectData : class
{
    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentNotificationLog _notificationLog;
    private readonly object _syncRoot = new();
    private bool _disposed;
    /// <summary>
    /// Notices currently shown per entry; disposing a cookie hides its notice.
    /// </summary>
    private readonly Dictionary<InstanceId, List<IHideable>> _messagesCookies = new();
    /// <summary>
    /// The name snapshot each entry's current notices were built from, compared on every update to
    /// decide whether they must be replaced.
    /// </summary>
    private readonly Dictionary<InstanceId, (string ParentName, HashSet<string> CyclicNames)> _displayedNames = new();

    protected ConcurrentCyclicDependenciesNotifier(IConcurrentClientRepository clientRepository,
        IConcurrentNotificationLog notificationLog)
    {
        ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));

        _clientRepository = clientRepository;
        _notificationLog = notificationLog;
    }

    Task IConcurrentEventSubscriber<IDataCacheEntry<TProjectData>,
        TopLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        // Single sequential procedure under the lock — no awaits
        lock (_syncRoot)
        {
            if (!_disposed) UpdateNotifications();
        }
        return Task.CompletedTask;
    }

    /// <summary>
    /// Determines current cyclic dependencies in the client repository, hiding notifications referring to
    /// any data removed from list of cyclic dependencies, showing ones that have appeared afterwards, and
    /// replacing notifications whose names have changed.
    /// </summary>
    private void UpdateNotifications()
    {
        // Collected into a dictionary keyed by id, so an entry listed twice still gets a single
        // set of notices.
        var cyclicDependencies = new Dictionary<InstanceId, TData>();
        foreach (var dependency in GetCyclicDependencies(_clientRepository))
        {
            // Entries whose data cannot be read are left out, so their notices are removed by the
            // next loop as if the cycle were gone. When an id repeats, the later data wins.
            if (dependency.TryGetData(out var data)) cyclicDependencies[dependency.Id] = data;
        }

        // Materialized with ToArray because DisposeAndRemove removes keys from _messagesCookies
        // while this loop is still walking over them.
        foreach (var entryId in _messagesCookies.Keys.Where(instanceId =>
                     !cyclicDependencies.ContainsKey(instanceId)).ToArray())
        {
            DisposeAndRemove(entryId);
        }

        foreach (var (entryId, data) in cyclicDependencies)
        {
            var parentName = GetParentName(data);
            var cyclicNames = new HashSet<string>(GetCyclicNames(data));
            // An entry's notices are rebuilt only when it is new, its parent name differs by
            // ordinal comparison, or its set of cyclic names differs; order and duplicates in the
            // names are ignored by SetEquals. Unchanged entries keep their notices as they are.
            if (!_displayedNames.TryGetValue(entryId, out var displayed) ||
                !string.Equals(displayed.ParentName, parentName, StringComparison.Ordinal) ||
                !displayed.CyclicNames.SetEquals(cyclicNames))
            {
                // Old notices are hidden before new ones are shown, so an entry never holds two
                // sets of notices at once. For example, names {A, B} changing to {A, C} hides both
                // old notices and shows two new ones.
                DisposeAndRemove(entryId);
                _messagesCookies[entryId] = BuildCookiesFor(parentName, cyclicNames);
                _displayedNames[entryId] = (parentName, cyclicNames);
            }
        }
    }

    private void DisposeAndRemove(InstanceId entryId)
    {
        if (_messagesCookies.TryGetValue(entryId, out var cookies))
        {
            foreach (var cookie in cookies) cookie.Dispose();
            _messagesCookies.Remove(entryId);
        }

        // Removed even when there were no cookies, which keeps _displayedNames and
        // _messagesCookies holding the same keys.
        _displayedNames.Remove(entryId);
    }

    private List<IHideable> BuildCookiesFor(string parentName, IReadOnlyCollection<string> cyclicNames)
    {
        // One ongoing notice per cyclic name. An empty name set stores an empty list, which still
        // marks the entry as displayed.
        var cookies = new List<IHideable>(cyclicNames.Count);
        foreach (var cyclicName in cyclicNames) cookies.Add(ShowNotification(parentName, cyclicName));

        return cookies;
    }

    private IHideable ShowNotification(string parentName, string cyclicName)
    {
        // The timestamp is local time at the moment the notice is built, not the time of the data
        // change.
        var message = new OngoingNotificationMessage(GetMessage(parentName, cyclicName),
            NotificationLevel.Error, DateTime.Now);
        return _notificationLog.ShowOngoingMessage(message);
    }

    /// <summary>
    /// Aggregates all the types of entries that can directly participate in cyclic dependency.
    /// </summary>
    /// <returns>Current list of entries that directly participate in cyclic dependencies.</returns>
    protected abstract IReadOnlyList<IDataCacheEntry<TData>> GetCyclicDependencies(
        IConcurrentClientRepository clientRepository);

    /// <summary>
    /// Accesses name of the project.
    /// </summary>
    /// <param name="data">The 'root' entry of cyclic dependency.</param>
    /// <returns>The name of the project being returned.</returns>
    protected abstract string GetParentName(TData data);

    /// <summary>
    /// Accesses the names of other data entries involved in cyclic dependency.
    /// </summary>
    /// <param name="data">The 'root' entry of cyclic dependency.</param>
    /// <returns>Names of other entries comprising the cyclic dependency.</returns>
    protected abstract IReadOnlySet<string> GetCyclicNames(TData data);

    /// <summary>
    /// Forms the message about the issue.
    /// </summary>
    /// <param name="parentName">The name of the 'root' entry of cyclic dependency.</param>
    /// <param name="cyclicName">The name of another entries comprising the cyclic dependency.</param>
    /// <returns>Notification message.</returns>
    protected abstract string GetMessage(string parentName, string cyclicName);

    protected override void FreeManagedResources()
    {
        // Hides every notice still shown, so none stay visible after this notifier is disposed.
        lock (_syncRoot)
        {
            _disposed = true;
            foreach (var hideable in _messagesCookies.Values.SelectMany(hideables => hideables)) hideable.Dispose();

            _messagesCookies.Clear();
            _displayedNames.Clear();
        }
    }
}
