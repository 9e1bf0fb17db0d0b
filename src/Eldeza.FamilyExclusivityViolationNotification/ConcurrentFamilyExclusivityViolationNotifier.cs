/*
 * Keeps one ongoing warning notification for each (component, family facade) pair that the client
 * repository reports as a family exclusivity violation, and is registered per matching project
 * lifetime scope. UpdateNotifications runs from the constructor and whenever violation data or
 * project facade data changes. It first hides notifications whose pair is no longer reported, then
 * shows notifications for pairs not yet tracked. Product, view and family cache changes do not
 * recompute the set; they only replace tracked notifications whose stored component or family name
 * differs from the cached one. Tracked notifications live in _messagesCookies, and every event
 * handler touches it only while holding _syncRoot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

using Prisarix.Scaffolding;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;

using Eldeza.Notification;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.FamilyExclusivityViolationNotification;

/// <summary>
/// Отображает сообщения о нарушениях семейной эксклюзивности для текущего проекта.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentFamilyExclusivityViolationNotifier : BaseDisposable
	, IConcurrentEventSubscriber<IDataCacheEntry<IProjectFamilyExclusivityViolationData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
	, IConcurrentEventSubscriber<IDataCacheEntry<IProductData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
	, IConcurrentEventSubscriber<IDataCacheEntry<IFamilyFacadeData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
	, IConcurrentEventSubscriber<IDataCacheEntry<IViewData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
	, IConcurrentEventSubscriber<IDataCacheEntry<IProjectFamilyFacadesData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
	/// <summary>
	/// Source of the violation snapshot read in UpdateNotifications and of the facade list searched
	/// in TryGetFamilyName.
	/// </summary>
	readonly IConcurrentClientRepository _clientRepository;
	readonly IConcurrentNotificationLog _notificationLog;
	readonly IConcurrentDataCache<IFamilyFacadeData> _familyCache;
	readonly IConcurrentDataCache<IProductData> _productCache;
	readonly IConcurrentDataCache<IViewData> _viewCache;

	/// <summary>
	/// Serializes the event handlers so that their reads and changes of _messagesCookies never
	/// overlap.
	/// </summary>
	readonly object _syncRoot = new();

	/// <summary>
	/// Tracked notifications keyed by component id and facade id together, and also reachable by
	/// either id alone for renames; its keys are the pairs currently shown, which is how new and
	/// stale violations are told apart.
	/// </summary>
	readonly TwoKeysAccessContainer _messagesCookies = new();

	public ConcurrentFamilyExclusivityViolationNotifier(
			IConcurrentClientRepository clientRepository,
			IConcurrentNotificationLog notificationLog,
			IConcurrentDataCache<IFamilyFacadeData> familyCache,
			IConcurrentDataCache<IProductData> productCache,
			IConcurrentDataCache<IViewData> viewCache)
	{
		Guard.ThrowIf.Argument.IsNull(clientRepository);
		Guard.ThrowIf.Argument.IsNull(notificationLog);
		Guard.ThrowIf.Argument.IsNull(familyCache);
		Guard.ThrowIf.Argument.IsNull(productCache);
		Guard.ThrowIf.Argument.IsNull(viewCache);

		_clientRepository = clientRepository;
		_notificationLog = notificationLog;
		_familyCache = familyCache;
		_productCache = productCache;
		_viewCache = viewCache;

		// Shows notifications for violations already present when the instance is created;
		// otherwise none would appear until the first violation or facade event.
		UpdateNotifications();
	}

	/// <summary>
	/// Violation data changed: the whole notification set is recomputed from a fresh repository
	/// query, so the pack contents are not read.
	/// </summary>
	Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectFamilyExclusivityViolationData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
	{
		lock (_syncRoot)
		{
			UpdateNotifications();
		}

		return Task.CompletedTask;
	}

	/// <summary>
	/// Project facades changed: same full recompute as for violation data, but this subscription
	/// uses the straight publish strategy instead of the timer one.
	/// </summary>
	Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectFamilyFacadesData>, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
	{
		lock (_syncRoot)
		{
			UpdateNotifications();
		}

		return Task.CompletedTask;
	}

	Task IConcurrentEventSubscriber<IDataCacheEntry<IViewData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
	{
		Guard.ThrowIf.Argument.IsNull(pack);

		lock (_syncRoot)
		{
			foreach (EventMessage<TopLevelDataCacheChangedEventArgs> eventMessage in pack)
			{
				InstanceId instanceId = eventMessage.EventArgs.InstanceId;
				// Only views still present in the cache are handled; a view missing from the cache
				// leaves its notifications with their stored name.
				if (_viewCache.TryGetCachedData(instanceId, out IViewData? viewData))
					UpdateNotificationComponentName(instanceId, viewData.Path.ViewName);
			}
		}

		return Task.CompletedTask;
	}

	Task IConcurrentEventSubscriber<IDataCacheEntry<IProductData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
	{
		Guard.ThrowIf.Argument.IsNull(pack);

		lock (_syncRoot)
		{
			foreach (EventMessage<TopLevelDataCacheChangedEventArgs> eventMessage in pack)
			{
				InstanceId instanceId = eventMessage.EventArgs.InstanceId;

				// Same rename path as for views, using the product name as the component name.
				if (_productCache.TryGetCachedData(instanceId, out IProductData? productData))
				{
					IProductName productName = productData.ProductName;
					UpdateNotificationComponentName(instanceId, productName.Name);
				}
			}
		}

		return Task.CompletedTask;
	}

	Task IConcurrentEventSubscriber<IDataCacheEntry<IFamilyFacadeData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
	{
		Guard.ThrowIf.Argument.IsNull(pack);

		lock (_syncRoot)
		{
			foreach (EventMessage<TopLevelDataCacheChangedEventArgs> eventMessage in pack)
			{
				// The event carries the facade's instance id, but notifications are keyed by
				// FamilyFacadeId, so the cached data is read first to get its FacadeId.
				var facadeInstanceId = eventMessage.EventArgs.InstanceId;
				if (_familyCache.TryGetCachedData(facadeInstanceId, out IFamilyFacadeData? familyData))
				{
					string familyName = familyData.Name;
					UpdateNotificationFamilyName(familyData.FacadeId, familyName);
				}
			}
		}

		return Task.CompletedTask;
	}

	/// <summary>
	/// Обновляет отображающиеся оповещения: удаляет оповещения, нарушений для которых больше нет,
	/// и добавляет оповещения для новых нарушений.
	/// </summary>
	void UpdateNotifications()
	{
		// Each component id maps to the set of facade ids it conflicts with.
		var familyExclusivityViolations = _clientRepository.GetExclusivityViolationData().ExclusivityViolations;

		// Both steps use the same snapshot, so the pairs removed and the pairs shown are disjoint.
		var notificationsToRemove = GetNotificationsToRemove(familyExclusivityViolations);
		RemoveNotifications(notificationsToRemove);

		var violationsToShow = GetNewViolations(familyExclusivityViolations);
		ShowNotifications(violationsToShow);
	}

	/// <summary>
	/// Возвращает список акутальных нарушений <paramref name="familyExclusivityViolations"/>,
	/// для которых не созданы оповещения.
	/// Оповещения создаются после возвращения управления (в <see cref="ShowNotifications"/>).
	/// В получаемом списке первым полем является компонент-представление, вторым — семейство-фасад.
	/// </summary>
	ConstantList<ComponentIdFacadeIdCombination> GetNewViolations(ReadOnlyDictionary<InstanceId, ConstantSet<FamilyFacadeId>> familyExclusivityViolations)
	{
		// Example: violations {C1: {F1, F2}} with (C1, F1) already tracked yields [(C1, F2)]; an
		// empty dictionary yields an empty list.
		var violations = ConstantList.CreateBuilder<ComponentIdFacadeIdCombination>(0);
		foreach ((InstanceId componentId, ConstantSet<FamilyFacadeId> facadeIds) in familyExclusivityViolations)
		{
			foreach (FamilyFacadeId facadeId in facadeIds)
			{
				if (!_messagesCookies.ContainsKey(componentId, facadeId))
					violations.Add(new ComponentIdFacadeIdCombination(componentId, facadeId));
			}
		}

		return violations.MoveToConstant();
	}

	/// <summary>
	/// Возвращает список показанных оповещений, для которых в <paramref name="exclusivityViolations"/>
	/// больше нет нарушения.
	/// Оповещения удаляются после возвращения управления (в <see cref="RemoveNotifications"/>).
	/// </summary>
	ConstantList<ComponentIdFacadeIdCombination> GetNotificationsToRemove(ReadOnlyDictionary<InstanceId, ConstantSet<FamilyFacadeId>> exclusivityViolations)
	{
		var violationsToRemove = ConstantList.CreateBuilder<ComponentIdFacadeIdCombination>(0);
		// Pairs are only collected here and removed later, so _messagesCookies is not changed
		// while its keys are enumerated. Example: tracked (C1, F1) and (C2, F3) against violations
		// {C1: {F1}} gives [(C2, F3)] because C2 is absent; a tracked (C1, F4) would also be
		// returned since F4 is not in C1's set.
		foreach (ComponentIdFacadeIdCombination key in _messagesCookies.Keys)
		{
			if (!exclusivityViolations.TryGetValue(key.ComponentId, out ConstantSet<FamilyFacadeId> facadesIds) ||
					!facadesIds.Contains(key.FacadeId))
			{
				violationsToRemove.Add(key);
			}
		}

		return violationsToRemove.MoveToConstant();
	}

	void ShowNotifications(ConstantList<ComponentIdFacadeIdCombination> violationsToShow)
	{
		foreach ((InstanceId componentId, FamilyFacadeId facadeId) in violationsToShow)
		{
			// A name that cannot be found falls back to an empty string. Because the stored name
			// then differs ordinally from any non-empty cached name, the next product, view or
			// family event for that id replaces the notification with one showing the real name.
			if (!TryGetComponentName(componentId, out string? componentName))
				componentName = string.Empty;

			if (!TryGetFamilyName(facadeId, out string? familyName))
				familyName = string.Empty;

			IHideable newMessageHideable = ShowNotification(familyName, componentName);
			// The pair is tracked only after the notification is shown, keeping the hideable
			// handle together with the names used, which the rename handlers compare against.
			_messagesCookies.Add(componentId, facadeId, new ExclusivityViolationNotification(newMessageHideable, familyName, componentName));
		}
	}

	void RemoveNotifications(ConstantList<ComponentIdFacadeIdCombination> notificationsToRemove)
	{
		// Remove returns the tracked entry, and the using declaration disposes its hideable at the
		// end of each iteration, which hides that notification.
		foreach ((InstanceId componentId, FamilyFacadeId facadeId) in notificationsToRemove)
		{
			using IHideable hideable = _messagesCookies.Remove(componentId, facadeId).Hideable;
		}
	}

	static OngoingNotificationMessage CreateNotificationMessage(string familyName, string componentName)
	{
		// Shown as a warning stamped with the local time of creation; a notification re-shown
		// after a rename gets a new timestamp.
		return new OngoingNotificationMessage(
				Resources.Strings.FamilyExclusivityViolated(familyName, componentName),
				NotificationLevel.Warning,
				DateTime.Now);
	}

	IHideable ShowNotification(string familyName, string componentName)
	{
		OngoingNotificationMessage message = CreateNotificationMessage(familyName, componentName);

		// Следует после показа добавть объект в словарь.
		return _notificationLog.ShowOngoingMessage(message);
	}

	protected override void FreeManagedResources()
	{
		// The empty using block disposes each remaining hideable, hiding notifications still on
		// screen, before the container is cleared.
		foreach (ExclusivityViolationNotification messageValue in _messagesCookies.Values)
			using (messageValue.Hideable) { }

		_messagesCookies.Clear();
	}

	/// <summary>
	/// Потокобезопасно.
	/// </summary>
	bool TryGetFamilyName(FamilyFacadeId facadeId, [MaybeNullWhen(false)] out string familyName)
	{
		// Linear search over all project facades: entries whose data is null are skipped, and the
		// first facade with a matching FacadeId supplies the name.
		foreach (IDataCacheEntry<IFamilyFacadeData> familyEntry in _clientRepository.GetFamiliesData().Facades)
		{
			IFamilyFacadeData? family = familyEntry.GetData();
			if (family is not null && family.FacadeId.Equals(facadeId))
			{
				familyName = family.Name;
				return true;
			}
		}

		familyName = null;
		return false;
	}

	/// <summary>
	/// Потокобезопасно.
	/// </summary>
	bool TryGetComponentName(InstanceId componentId, [NotNullWhen(true)] out string? componentName)
	{
		// The product cache is checked before the view cache, so a component found in both is
		// named by its product.
		if (_productCache.TryGetCachedData(componentId, out IProductData? productData))
		{
			componentName = productData.ProductName.Name;
			return true;
		}

		if (_viewCache.TryGetCachedData(componentId, out IViewData? viewData))
		{
			componentName = viewData.Path.ViewName;
			return true;
		}

		componentName = null;
		return false;
	}

	/// <summary>
	/// Обновляет имя компонента для отображающихся уведомлений.
	/// <br/>
	/// Для уведомлений с нужным <paramref name="componentId"/> прежние уведомления скрываются
	/// и показываются новые.
	/// </summary>
	void UpdateNotificationComponentName(InstanceId componentId, string componentName)
	{
		// No tracked notification for this component means there is nothing to rename.
		if (!_messagesCookies.TryGetByComponentId(componentId, out var facadesIdMessages))
			return;

		foreach ((FamilyFacadeId facadeId, ExclusivityViolationNotification message) in facadesIdMessages)
		{
			// Only notifications whose stored name differs ordinally are replaced; an equal name
			// keeps the existing notification and its timestamp.
			if (!message.ComponentName.Equals(componentName, StringComparison.Ordinal))
			{
				// The old notification is hidden before the new one is shown, and the new entry is
				// added under the same pair with the unchanged family name.
				message.Hideable.Dispose();

				string familyName = message.FamilyName;
				IHideable newMessageHideable = ShowNotification(familyName, componentName);
				_messagesCookies.Add(componentId, facadeId, new ExclusivityViolationNotification(newMessageHideable, familyName, componentName));
			}
		}
	}

	/// <summary>
	/// Обновляет имя семейства для отображающихся уведомлений.
	/// <br/>
	/// Для уведомлений с нужным <paramref name="facadeId"/> прежние уведомления скрываются
	/// и показываются новые.
	/// </summary>
	void UpdateNotificationFamilyName(FamilyFacadeId facadeId, string familyName)
	{
		// No tracked notification for this facade means there is nothing to rename.
		if (!_messagesCookies.TryGetByFacadeId(facadeId, out var componentIdMessages))
			return;

		foreach ((InstanceId componentId, ExclusivityViolationNotification message) in componentIdMessages)
		{
			// Mirrors the component rename: ordinal comparison, hide the old notification, then
			// show and track a new one keeping the stored component name.
			if (!message.FamilyName.Equals(familyName, StringComparison.Ordinal))
			{
				message.Hideable.Dispose();
				string componentName = message.ComponentName;
				IHideable newMessageHideable = ShowNotification(familyName, componentName);
				_messagesCookies.Add(componentId, facadeId, new ExclusivityViolationNotification(newMessageHideable, familyName, componentName));
			}
		}
	}
}
