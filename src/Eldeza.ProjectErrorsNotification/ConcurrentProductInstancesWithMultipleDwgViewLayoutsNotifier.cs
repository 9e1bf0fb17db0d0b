/*
 * Keeps one ongoing error notification open for each product instance on each view that matches
 * more than one DWG view layout. The constructor and every top-level data cache change call
 * UpdateNotifications. It compares the repository's current report with the notifications already
 * shown, then opens, replaces or closes notifications so the two agree. The map of shown
 * notifications is shared between event threads and disposal, and every access to it holds
 * _syncRoot.
 */
#nullable enable

using System.ComponentModel;
using System.Text;

using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.Notification;
using Prisarix.Scaffolding;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ProjectErrorsNotification;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductInstancesWithMultipleDwgViewLayoutsNotifier
	: BaseDisposable, IConcurrentEventSubscriber<IDataCacheEntry<ProductInstancesOnViewWithMultipleDwgViewLayouts>, TopLevelDataCacheChangedEventArgs,
		ILoopPublishStrategy, IAnyThreadExecutorStrategy>
{
	/// <summary>
	/// Pairs the open notification's handle with the data it was shown for, so a later update can
	/// tell whether the text has to change.
	/// </summary>
	private readonly record struct HideableProductInstanceData(IHideable Hideable, ProductInstanceWithMultipleDwgViewLayoutsData Data);

	private readonly IConcurrentClientRepository _clientRepository;
	private readonly IConcurrentNotificationLog _notificationLog;

	private readonly object _syncRoot = new();
	/// <summary>
	/// Keyed by product instance and view together, so one instance that is reported on two views
	/// gets two separate notifications.
	/// </summary>
	private readonly Dictionary<ProductInstanceWithViewId, HideableProductInstanceData> _productInstancesWithMultipleLayouts = new();

	public ConcurrentProductInstancesWithMultipleDwgViewLayoutsNotifier(IConcurrentClientRepository clientRepository, IConcurrentNotificationLog notificationLog)
	{
		Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
		Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));

		_clientRepository = clientRepository;
		_notificationLog = notificationLog;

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
			var productInstancesOnViewWithMultipleDwgViewLayouts = _clientRepository.GetProductInstancesOnViewWithMultipleDwgViewLayouts();

			// Starts as a copy of everything shown, and entries that are still reported are taken
			// out below, so whatever remains is no longer reported. Example: shown {A, B}, report
			// {B with new data, C}. B is taken out and shown again, C is shown, and A is left here
			// to be closed.
			var removableProductInstances = new Dictionary<ProductInstanceWithViewId, HideableProductInstanceData>(_productInstancesWithMultipleLayouts);

			foreach (var (viewId, productInstances) in productInstancesOnViewWithMultipleDwgViewLayouts.ProductInstancesWithMultipleDwgViewLayouts)
			{
				foreach (var (productInstanceId, productInstanceData) in productInstances)
				{
					var productInstanceWithViewId = new ProductInstanceWithViewId(productInstanceId, viewId);

					if (removableProductInstances.Remove(productInstanceWithViewId, out var alreadyShown))
					{
						var (_, showedData) = alreadyShown;
						// Equal data keeps the existing notification. Different data closes it and
						// opens a new one with the new text.
						if (showedData.Equals(productInstanceData) == false)
						{
							_productInstancesWithMultipleLayouts.Remove(productInstanceWithViewId);
							alreadyShown.Hideable.Dispose();
							var hideable = ShowNotification(productInstanceData);
							_productInstancesWithMultipleLayouts.Add(productInstanceWithViewId, new HideableProductInstanceData(hideable, productInstanceData));
						}
					}
					else
					{
						var hideable = ShowNotification(productInstanceData);
						_productInstancesWithMultipleLayouts.Add(productInstanceWithViewId, new HideableProductInstanceData(hideable, productInstanceData));
					}
				}
			}

			foreach (var (productInstanceWithViewId, (hideable, _)) in removableProductInstances)
			{
				_productInstancesWithMultipleLayouts.Remove(productInstanceWithViewId);
				hideable.Dispose();
			}
		}
	}

	private IHideable ShowNotification(ProductInstanceWithMultipleDwgViewLayoutsData productInstanceData)
	{
		var message = new OngoingNotificationMessage(Resources.Strings.MultipleLayoutMatch(
				productInstanceData.SelectedLayoutName, JoinToSingleString(productInstanceData.AllLayoutsNames),
				productInstanceData.ProductInstanceName,
				productInstanceData.DwgViewTemplateName, productInstanceData.ViewName), NotificationLevel.Error, DateTime.Now, null, null);
		// The returned handle is stored in the map, and disposing it is how this class takes the
		// notification down.
		return _notificationLog.ShowOngoingMessage(message);
	}

	[Localizable(false)]
	private string JoinToSingleString(ConstantList<string> allLayoutsNames)
	{
		StringBuilder stringBuilder = new();
		for (var index = 0; index < allLayoutsNames.Count; index++)
		{
			if (index > 0)
			{
				stringBuilder.Append(", ");
			}

			// Each name is quoted and names are separated by a comma and a space, so [Alpha, Beta]
			// gives "Alpha", "Beta". An empty list gives an empty string.
			stringBuilder.Append($"\"{allLayoutsNames[index]}\"");
		}

		return stringBuilder.ToString();
	}

	protected override void FreeManagedResources()
	{
		// Closes every open notification under the same lock that updates use, then empties the
		// map.
		lock (_syncRoot)
		{
			foreach (var (hideable, _) in _productInstancesWithMultipleLayouts.Values)
			{
				hideable.Dispose();
			}

			_productInstancesWithMultipleLayouts.Clear();
		}
	}
}
