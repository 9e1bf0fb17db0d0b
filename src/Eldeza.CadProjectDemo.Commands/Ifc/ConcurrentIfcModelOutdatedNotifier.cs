/*
 * Keeps one ongoing warning notification for each imported IFC project whose file on disk differs
 * from its last known write time, but only while that project still has non-deprecated aggregating
 * products. The three event handlers take the lock and feed into EnsureNotificationStateForModel.
 * Those events are a file-state invalidation, a model-info update and a top-level data-cache
 * change. That method reads the stored model info, works out the file status and the product set,
 * and then shows, replaces or dismisses the notification. Missing or inaccessible files get
 * one-time warnings instead. The map of shown notifications is shared state, guarded by _syncRoot,
 * and that includes the dismiss callback.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadProjectDemo.Commands.Ifc.EventArgs;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Scaffolding;
using System.Threading.Tasks;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIfcModelOutdatedNotifier :
	BaseDisposable,
	IConcurrentEventSubscriber<object, IfcModelFileStateInvalidatedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>,
	IConcurrentEventSubscriber<object, IfcModelInfoUpdatedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>,
	IConcurrentEventSubscriber<IDataCacheEntry<IIfcModelAggregatingProductsData>, TopLevelDataCacheChangedEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>
{
	/// <summary>
	/// Pairs the hide handle returned by ShowOngoingMessage with the product-name text that was
	/// shown, so a later pass can tell whether the message is stale.
	/// </summary>
	private sealed record ShownNotification(
		IHideable HideableCookie,
		string DisplayedProductNames);

	private readonly IConcurrentIfcModelInfoStorage _ifcModelInfoStorage;
	private readonly IConcurrentNotificationLog _notificationLog;
	private readonly IConcurrentClientRepository _clientRepository;
	private readonly IConcurrentCadCommandFromProjectExplorerExecutor _cadCommandExecutor;

	private readonly object _syncRoot = new();
	/// <summary>
	/// Holds at most one shown notification per project. The event handlers and the dismiss action
	/// only touch it while holding _syncRoot.
	/// </summary>
	private readonly Dictionary<ImportedIfcProjectId, ShownNotification> _outdatedIfcModelNotifications = new();

	public ConcurrentIfcModelOutdatedNotifier(
		IConcurrentIfcModelInfoStorage ifcModelInfoStorage,
		IConcurrentNotificationLog notificationLog,
		IConcurrentClientRepository clientRepository,
		IConcurrentCadCommandFromProjectExplorerExecutor cadCommandExecutor)
	{
		Guard.ThrowIf.Argument.IsNull(ifcModelInfoStorage);
		Guard.ThrowIf.Argument.IsNull(notificationLog);
		Guard.ThrowIf.Argument.IsNull(clientRepository);
		Guard.ThrowIf.Argument.IsNull(cadCommandExecutor);

		_ifcModelInfoStorage = ifcModelInfoStorage;
		_notificationLog = notificationLog;
		_clientRepository = clientRepository;
		_cadCommandExecutor = cadCommandExecutor;

		// Seeds notifications for every model already in storage, so files that were already
		// outdated are reported before any event arrives.
		UpdateNotificationsForStorageModels();
	}

	public Task OnRaise(EventPack<IfcModelFileStateInvalidatedEventArgs> pack)
	{
		Guard.ThrowIf.Argument.IsNull(pack);

		lock (_syncRoot)
		{
			foreach (var message in pack)
			{
				EnsureNotificationStateForModel(message.EventArgs.ProjectId);
			}
		}

		return Task.CompletedTask;
	}

	public Task OnRaise(EventPack<IfcModelInfoUpdatedEventArgs> pack)
	{
		Guard.ThrowIf.Argument.IsNull(pack);

		lock (_syncRoot)
		{
			foreach (var message in pack)
			{
				EnsureNotificationStateForModel(message.EventArgs.Info.IfcProjectId);
			}
		}

		return Task.CompletedTask;
	}

	/// <summary>
	/// The pack contents are ignored. Any cache change re-evaluates every stored model, because the
	/// product set of any project may have changed.
	/// </summary>
	public Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
	{
		lock (_syncRoot)
		{
			UpdateNotificationsForStorageModels();
		}

		return Task.CompletedTask;
	}

	private void UpdateNotificationsForStorageModels()
	{
		var storageInfos = _ifcModelInfoStorage.GetStoredInfos();
		foreach (var info in storageInfos)
		{
			EnsureNotificationStateForModel(info.IfcProjectId);
		}
	}

	private void EnsureNotificationStateForModel(ImportedIfcProjectId ifcProjectId)
	{
		// A project no longer in storage loses its notification. TryDismissNotification does
		// nothing when none is shown.
		if (!_ifcModelInfoStorage.TryGetModelInfoByProjectId(ifcProjectId, out var modelInfo))
		{
			TryDismissNotification(ifcProjectId);
			return;
		}

		var state = GetIfcModelState(modelInfo);
		// This early return also guarantees a non-empty list for the products[0] access in
		// EnsureShownNotification.
		if (state.MatchingNonDeprecatedProducts.Count == 0)
		{
			// Irrelevant imports don't need the outdated-model message.
			TryDismissNotification(ifcProjectId);
			return;
		}

		var filePath = modelInfo.FilePath.FullPath;

		switch (state.FileStatus)
		{
			// Missing and inaccessible files drop the ongoing notification and emit a one-time
			// warning. Each re-evaluation while the file stays in that state emits the warning
			// again.
			case FileStatus.Missing:
				TryDismissNotification(ifcProjectId);
				ShowOneTimeWarning(Strings.IfcModelFileMissing(filePath));
				break;

			case FileStatus.Inaccessible:
				TryDismissNotification(ifcProjectId);
				ShowOneTimeWarning(Strings.IfcFileTrackingError(filePath));
				break;

			case FileStatus.Outdated:
				// Outdated is the only status that creates or keeps an ongoing notification.
				EnsureShownNotification(modelInfo, state.MatchingNonDeprecatedProducts);
				break;

			case FileStatus.UpToDate:
				TryDismissNotification(ifcProjectId);
				break;

			default:
				throw new ArgumentOutOfRangeException(nameof(state.FileStatus));
		}
	}

	private IfcModelState GetIfcModelState(IfcModelInfo modelInfo)
	{
		var nonDeprecatedProducts = GetNonDeprecatedAggregatingProducts(modelInfo.IfcProjectId);
		var fileStatus = GetFileStatus(modelInfo);
		return new IfcModelState(fileStatus, nonDeprecatedProducts);
	}

	/// <summary>
	/// Existence is checked first so that a missing file gets its own status. Any exception while
	/// reading the timestamp maps to Inaccessible. The comparison is exact, so any difference,
	/// earlier or later, counts as Outdated.
	/// </summary>
	private static FileStatus GetFileStatus(IfcModelInfo modelInfo)
	{
		var filePath = modelInfo.FilePath.FullPath;

		if (!File.Exists(filePath))
		{
			return FileStatus.Missing;
		}

		try
		{
			return File.GetLastWriteTimeUtc(filePath) != modelInfo.LastKnownFileWriteTime
				? FileStatus.Outdated
				: FileStatus.UpToDate;
		}
		catch (Exception)
		{
			return FileStatus.Inaccessible;
		}
	}

	private readonly record struct IfcModelState(
		FileStatus FileStatus,
		ConstantList<IfcAggregatingProductData> MatchingNonDeprecatedProducts);

	private enum FileStatus
	{
		UpToDate,
		Outdated,
		Missing,
		Inaccessible,
	}

	private void ShowOneTimeWarning(string message)
	{
		var notification = new OneTimeNotificationMessage(message, NotificationLevel.Warning, DateTime.Now);
		_notificationLog.ShowOneTimeMessage(notification);
	}

	private ConstantList<IfcAggregatingProductData> GetNonDeprecatedAggregatingProducts(ImportedIfcProjectId ifcProjectId)
	{
		var productsData = _clientRepository.GetIfcModelAggregatingProductsData();
		return productsData.GetAggregatingProductsData(ifcProjectId);
	}

	/// <summary>
	/// Ordinal sorting makes the text independent of list order. For example, {"Wall B", "Wall A"}
	/// and {"Wall A", "Wall B"} both give "Wall A, Wall B", and EnsureShownNotification compares
	/// that text to detect changes.
	/// </summary>
	private static string GetAggregatingProductNames(ConstantList<IfcAggregatingProductData> products)
	{
		var names = products
			.AsEnumerable()
			.Select(product => product.ProductName)
			.OrderBy(name => name, StringComparer.Ordinal);

		return string.Join(", ", names);
	}

	private void EnsureShownNotification(IfcModelInfo modelInfo, ConstantList<IfcAggregatingProductData> products)
	{
		var displayedProductNames = GetAggregatingProductNames(products);

		// There's a notification for this model, but it's stale - the model was re-imported with a different set of Products.
		if (_outdatedIfcModelNotifications.TryGetValue(modelInfo.IfcProjectId, out var shownNotification))
		{
			// Identical text means the visible message is still accurate, so nothing is re-shown.
			// Otherwise the old message is hidden here, and its map entry is overwritten below.
			if (string.Equals(shownNotification.DisplayedProductNames, displayedProductNames, StringComparison.Ordinal))
			{
				return;
			}

			shownNotification.HideableCookie.Dispose();
		}

		// The update command receives only the first product's id. The list is non-empty because
		// of the check in EnsureNotificationStateForModel.
		var message = CreateNotification(modelInfo, products[0].ProductId, displayedProductNames);
		var hideableCookie = _notificationLog.ShowOngoingMessage(message);
		_outdatedIfcModelNotifications[modelInfo.IfcProjectId] = new ShownNotification(hideableCookie, displayedProductNames);
	}

	/// <summary>
	/// Removing the entry before disposing makes a repeated call for the same project a no-op.
	/// </summary>
	private void TryDismissNotification(ImportedIfcProjectId ifcProjectId)
	{
		if (!_outdatedIfcModelNotifications.Remove(ifcProjectId, out var shownNotification))
		{
			return;
		}

		shownNotification.HideableCookie.Dispose();
	}

	private OngoingNotificationMessage CreateNotification(
		IfcModelInfo ifcModelInfo,
		ProductId matchingIfcAggregatingProductId,
		string displayedProductNames)
	{
		var filePath = ifcModelInfo.FilePath.FullPath;
		// Copied into a local so the dismiss lambda captures just the project id.
		var ifcModelId = ifcModelInfo.IfcProjectId;

		var message = Strings.IfcFileOutdatedNotification(filePath, displayedProductNames);
		var resolveAction = new NotificationMessageResolveAction(
			() =>
			{
				_cadCommandExecutor.SendCommandToCurrentActiveDocumentWithParameters(
					new UpdateFromIfcCadCommandParameters(matchingIfcAggregatingProductId),
					"ELDEZA_UPDATE_PRODUCTS_FROM_IFC");
			},
			Strings.UpdateFromIfc,
			Images.UpdateModelFromIFC);
		var dismissAction = new NotificationMessageDismissAction(
			() =>
			{
				// The dismiss action runs outside the event handlers, so it takes the same lock
				// before touching the map.
				lock (_syncRoot)
				{
					TryDismissNotification(ifcModelId);
				}
			});

		return new OngoingNotificationMessage(
			message,
			NotificationLevel.Warning,
			DateTime.Now,
			resolveAction,
			dismissAction);
	}

	/// <summary>
	/// Hides every notification still shown and empties the map.
	/// </summary>
	protected override void FreeManagedResources()
	{
		foreach (var (_, shownNotification) in _outdatedIfcModelNotifications)
		{
			shownNotification.HideableCookie.Dispose();
		}

		_outdatedIfcModelNotifications.Clear();
	}
}
