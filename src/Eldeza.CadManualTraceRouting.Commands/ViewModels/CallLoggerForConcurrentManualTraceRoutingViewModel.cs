/*
 * Wraps one object that is at once the manual-trace-routing view model, a concurrent subscriber to
 * product data-cache change events and an INotifyPropertyChanged source, and forwards calls to it
 * with logging around each call. OnRaise and each public method and property follow one pattern:
 * log a Debug entry with the method name and the arguments turned into text, time the inner call
 * with a Stopwatch, log a Debug exit with any return value and the elapsed milliseconds, or log a
 * Warning with the exception and rethrow it. The wrapped object's PropertyChanged notifications
 * are raised again with this wrapper as sender, so anything bound to the wrapper sees changes made
 * inside. The constructor must receive an object that implements all of these interfaces, because
 * it casts the one argument to each of them.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels;

/// <summary>
/// The DebuggerStepThrough attribute below makes the debugger step over this wrapper's members, so
/// stepping into a call goes on into the wrapped object's code.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClass]
[System.Diagnostics.DebuggerStepThrough]

internal sealed class CallLoggerForConcurrentManualTraceRoutingViewModel : global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel, global::System.ComponentModel.INotifyPropertyChanged, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.CadStrategies.IUIThreadRaiseExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber
{
	/// <summary>
	/// Receives every entry, exit and failure record. It is assigned once in the constructor and
	/// never replaced.
	/// </summary>
	private readonly global::Prisarix.Common.Logging.ILogger _logger;

	/// <summary>
	/// The four __item fields all reference the same constructor argument, each typed as one of the
	/// interfaces this class implements.
	/// </summary>
	private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

	/// <summary>
	/// OnRaise forwards to this reference. It is the same object as the other __item fields, cast
	/// to the closed generic subscriber interface.
	/// </summary>
	private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.CadStrategies.IUIThreadRaiseExecutorStrategy> __item1;

	/// <summary>
	/// OnRaise is the only forwarding member that does not go through this reference. Each
	/// view-model method and property calls through it.
	/// </summary>
	private readonly global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel __item2;

	/// <summary>
	/// Used only in the constructor to attach the forwarding handler to the wrapped object's
	/// PropertyChanged event.
	/// </summary>
	private readonly global::System.ComponentModel.INotifyPropertyChanged __item3;

	/// <summary>
	/// Holds the wrapper's own subscriber list, kept apart from the wrapped object's list.
	/// Subscribers added here are reached only through the forwarding handler below.
	/// </summary>
	private event global::System.ComponentModel.PropertyChangedEventHandler? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

	/// <summary>
	/// Explicit implementation, so subscribers reach it through an INotifyPropertyChanged
	/// reference. The add and remove accessors are logged and timed like the forwarding members.
	/// </summary>
	event global::System.ComponentModel.PropertyChangedEventHandler? global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
	{
		add
		{
			// The logged name refers to ConcurrentManualTraceRoutingViewModel rather than to this
			// class, so searching the log by that name finds both the view-model calls and these
			// subscriptions.
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.add_PropertyChanged";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();
			// Interpolation uses the delegate's ToString. A null handler interpolates as an empty
			// string, so the text ends in "value = " with nothing after it.
			argumentsStringBuilder.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");

			// Logged before the stopwatch starts, so writing the entry record is not counted in
			// the elapsed time.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				// Standard delegate combining applies here: adding null leaves the list unchanged,
				// and adding the same handler twice makes it run twice per notification.
				System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
				// Stopping before the exit record keeps the time spent logging out of the reported
				// duration.
				stopwatch.Stop();

				// ElapsedMilliseconds is a whole-number truncation, so an add that takes 0.7 ms is
				// reported as 0 ms and one that takes 1.9 ms as 1 ms.
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				// On failure no exit record is written. The Warning carries the exception object
				// itself instead of the argument text.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				// A bare throw rethrows the same exception with its original stack trace, so
				// callers see the failure unchanged apart from the extra log record.
				throw;
			}
		}

		remove
		{
			// Same logged name as the add accessor apart from the remove_ prefix, so a
			// subscription and its removal can be matched in the log.
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.remove_PropertyChanged";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();
			argumentsStringBuilder.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				// Removing a handler that was never added, or removing null, leaves the list as it
				// was. If a handler was added twice, one removal takes off only its last
				// occurrence and it still runs once.
				System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Runs for every PropertyChanged raised by the wrapped object. It replaces the original sender
	/// with this wrapper and passes the same event args, so listeners see the wrapper as the
	/// changed object. The null-conditional call does nothing when no one has subscribed. Unlike
	/// the other members, this path writes no log records.
	/// </summary>
	private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object? sender, global::System.ComponentModel.PropertyChangedEventArgs e) => System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(
		this,
		e);

	/// <summary>
	/// __value is typed as object and checked only by the casts below, so a wrong object is
	/// rejected at construction time rather than on first use.
	/// </summary>
	internal CallLoggerForConcurrentManualTraceRoutingViewModel(
		object? __value,
		global::Prisarix.Common.Logging.ILogger logger)
	{
		// Both null checks run before any field is assigned, so a null argument fails here instead
		// of as a NullReferenceException in a later cast or subscription.
		global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

		_logger = logger;

		// Each cast throws InvalidCastException if __value lacks that interface. The casts run in
		// field order, so the first missing interface is the one reported.
		__item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
		__item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.CadStrategies.IUIThreadRaiseExecutorStrategy>)__value;
		__item2 = (global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__value;
		__item3 = (global::System.ComponentModel.INotifyPropertyChanged)__value;

		// Attaching last means the fields are all assigned before any forwarded notification can
		// arrive. From here on, every change raised by the wrapped object reaches the wrapper's
		// subscribers with the wrapper as sender.
		__item3.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
	}

	/// <summary>
	/// Explicit implementation of the generic subscriber interface, so callers holding that
	/// interface type reach this logged version and forward through __item1.
	/// </summary>
	global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.CadStrategies.IUIThreadRaiseExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
	{
		const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.OnRaise";

		var argumentsStringBuilder = new global::System.Text.StringBuilder();
		// The pack is turned into text through its ToString, so how much detail appears in the log
		// depends on that implementation.
		argumentsStringBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

		var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

		try
		{
			// The Task is returned as it is, without being awaited. Work that continues after the
			// inner OnRaise returns runs outside this try block.
			var returnValue = ((global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithSystemOptionData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.CadStrategies.IUIThreadRaiseExecutorStrategy>)__item1).OnRaise(
				pack);

			// Because the Task is not awaited, the elapsed time covers only the time until the
			// inner call hands back its Task, not the whole asynchronous handling.
			stopwatch.Stop();

			// The logged return value is the Task object itself, so its text describes the Task
			// rather than any result of the handling.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

			return returnValue;
		}
		catch (global::System.Exception exception)
		{
			// Only exceptions thrown synchronously by the inner OnRaise reach this catch. A
			// failure stored in the returned Task goes to whoever awaits it and is not logged
			// here.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// Passes the list to the wrapped view model unchanged. The wrapper neither copies nor checks
	/// it, so a null or empty list reaches the inner method as given.
	/// </summary>
	public void SetUsedJointElements(
		global::System.Collections.Generic.IReadOnlyList<global::Eldeza.CadManualTraceRouting.Commands.Jig.JointElementForJig> jointElements)
	{
		const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.SetUsedJointElements";

		var argumentsStringBuilder = new global::System.Text.StringBuilder();
		// Interpolating the list calls its ToString, which for most collection types gives the
		// type name rather than the elements, so the log shows that a list was passed, not its
		// contents.
		argumentsStringBuilder.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.CadManualTraceRouting.Commands.Jig.JointElementForJig> jointElements = {jointElements} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

		var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

		try
		{
			((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).SetUsedJointElements(
				jointElements);
			// Reached only if the inner call returns normally. On an exception the stopwatch is
			// left running and dropped.
			stopwatch.Stop();

			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (global::System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// Returns the wrapped view model's product list as it is, after logging it through its
	/// ToString.
	/// </summary>
	public global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.TraceRouting.Controls.TraceRoutingNamedProduct> GetUsedJointElementProducts()
	{
		const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.GetUsedJointElementProducts";

		// The method has no parameters, so the builder stays empty and the entry record logs an
		// empty Arguments value.
		var argumentsStringBuilder = new global::System.Text.StringBuilder();

		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

		var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

		try
		{
			// The value is held in a local so that it can be written to the exit record and then
			// returned as the same object.
			var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).GetUsedJointElementProducts(
			);
			stopwatch.Stop();

			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

			return returnValue;
		}
		catch (global::System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// Forwards the owner window unchanged. The elapsed time is measured around the whole inner
	/// call, whatever that call does with the window.
	/// </summary>
	public void ShowTraceSelectWindow(global::System.Windows.Window owner)
	{
		const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.ShowTraceSelectWindow";

		var argumentsStringBuilder = new global::System.Text.StringBuilder();
		// A Window's ToString is used for the argument text, so the log shows what that returns
		// for the owner passed in.
		argumentsStringBuilder.Append($"System.Windows.Window owner = {owner} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

		var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

		try
		{
			((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).ShowTraceSelectWindow(
				owner);
			stopwatch.Stop();

			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (global::System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// The point is passed by read-only reference and passed on with in again at the inner call, so
	/// the value goes through without a copy at each hop.
	/// </summary>
	public void UpdatePointFixationsValues(in global::Prisarix.Common.ValueObjects.Common.Position3D endTracePoint)
	{
		const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.UpdatePointFixationsValues";

		var argumentsStringBuilder = new global::System.Text.StringBuilder();
		// Interpolation reads the referenced value to format it. The entry record therefore shows
		// the point as it was when the call began.
		argumentsStringBuilder.Append($"Prisarix.Common.ValueObjects.Common.Position3D endTracePoint = {endTracePoint} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

		var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

		try
		{
			((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).UpdatePointFixationsValues(
				in endTracePoint);
			stopwatch.Stop();

			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (global::System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// Same forwarding shape as UpdatePointFixationsValues, but it passes the construction base
	/// point rather than the trace end point.
	/// </summary>
	public void UpdatePointFixationsBasePoint(in global::Prisarix.Common.ValueObjects.Common.Position3D constructionBasePoint)
	{
		const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.UpdatePointFixationsBasePoint";

		var argumentsStringBuilder = new global::System.Text.StringBuilder();
		// The argument label in the text matches the parameter name, so the base-point calls can
		// be told apart from the end-point call in the log.
		argumentsStringBuilder.Append($"Prisarix.Common.ValueObjects.Common.Position3D constructionBasePoint = {constructionBasePoint} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

		var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

		try
		{
			((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).UpdatePointFixationsBasePoint(
				in constructionBasePoint);
			stopwatch.Stop();

			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (global::System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// Takes the same base-point argument as UpdatePointFixationsBasePoint but calls a different
	/// inner method. The two are logged under different names, so the log shows which one ran.
	/// </summary>
	public void ChangePointFixationsBasePointKeepingFixedPositions(in global::Prisarix.Common.ValueObjects.Common.Position3D constructionBasePoint)
	{
		const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.ChangePointFixationsBasePointKeepingFixedPositions";

		var argumentsStringBuilder = new global::System.Text.StringBuilder();
		argumentsStringBuilder.Append($"Prisarix.Common.ValueObjects.Common.Position3D constructionBasePoint = {constructionBasePoint} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

		var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

		try
		{
			((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).ChangePointFixationsBasePointKeepingFixedPositions(
				in constructionBasePoint);
			stopwatch.Stop();

			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (global::System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// The counterpart of GetSelectedSystemAndConstruction. The wrapper stores nothing, so a later
	/// get returns only what the wrapped object keeps.
	/// </summary>
	public void SetSelectedSystemAndConstruction(global::Eldeza.Editor.Pipe.Events.TraceSystemAndConstruction systemAndConstruction)
	{
		const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.SetSelectedSystemAndConstruction";

		var argumentsStringBuilder = new global::System.Text.StringBuilder();
		// The selection is logged through its ToString before it is handed on.
		argumentsStringBuilder.Append($"Eldeza.Editor.Pipe.Events.TraceSystemAndConstruction systemAndConstruction = {systemAndConstruction} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

		var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

		try
		{
			((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).SetSelectedSystemAndConstruction(
				systemAndConstruction);
			stopwatch.Stop();

			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (global::System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// Reads the selection from the wrapped object on every call. Nothing is cached in the wrapper,
	/// so two calls may return different values if the inner state changed in between.
	/// </summary>
	public global::Eldeza.Editor.Pipe.Events.TraceSystemAndConstruction GetSelectedSystemAndConstruction()
	{
		const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.GetSelectedSystemAndConstruction";

		var argumentsStringBuilder = new global::System.Text.StringBuilder();

		_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

		var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

		try
		{
			// The returned value is logged and then returned as the same object.
			var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).GetSelectedSystemAndConstruction(
			);
			stopwatch.Stop();

			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

			return returnValue;
		}
		catch (global::System.Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	/// <summary>
	/// Read-only here because the interface exposes only a getter. Each read is logged, so frequent
	/// reads, such as repeated UI binding refreshes, add a pair of Debug records each time.
	/// </summary>
	public global::Eldeza.ProductCategorization.Data.ProjectAndStandardProductCollection TraceSystems
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_TraceSystems";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				// Reads the inner property each time. The wrapper keeps no copy of the collection.
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).TraceSystems;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Both accessors forward to the wrapped object. Any change notification for this property
	/// comes from that object and reaches listeners through the forwarding handler, not from this
	/// setter.
	/// </summary>
	public global::Eldeza.ProductCategorization.Data.CategorizedProduct SelectedTraceSystem
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_SelectedTraceSystem";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).SelectedTraceSystem;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		// The setter logs the incoming value before assigning it and logs no return value, since
		// there is none.
		set
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.set_SelectedTraceSystem";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();
			// The new value is written into the entry record through its ToString.
			argumentsStringBuilder.Append($"Eldeza.ProductCategorization.Data.CategorizedProduct value = {value} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).SelectedTraceSystem = value;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// A read-only list read from the wrapped object on each access and logged by its ToString.
	/// </summary>
	public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.CadManualTraceRouting.Commands.ViewModels.ConstructionItem> ConstructionItems
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_ConstructionItems";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).ConstructionItems;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Nullable, so the getter can return null. Null is logged as an empty value after the template
	/// text.
	/// </summary>
	public global::Eldeza.CadManualTraceRouting.Commands.ViewModels.ConstructionItem? SelectedConstruction
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_SelectedConstruction";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).SelectedConstruction;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		// Assigning null is passed on as it is. The wrapper adds no check of its own before
		// forwarding.
		set
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.set_SelectedConstruction";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();
			// A null value interpolates as empty, so clearing the selection logs "value = "
			// followed by nothing.
			argumentsStringBuilder.Append($"Eldeza.CadManualTraceRouting.Commands.ViewModels.ConstructionItem value = {value} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).SelectedConstruction = value;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Another read-only list. Each read goes to the wrapped object, so the list can change between
	/// reads as the inner state changes.
	/// </summary>
	public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.CadManualTraceRouting.Commands.ViewModels.TraceProductViewModel> TraceProductsAvailableForSelection
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_TraceProductsAvailableForSelection";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).TraceProductsAvailableForSelection;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Forwards the list of recent product ids. Its contents appear in the log only as far as the
	/// list's ToString shows them.
	/// </summary>
	public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.DataProvider.ProductId> AllRecentTraceProductIds
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_AllRecentTraceProductIds";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).AllRecentTraceProductIds;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// The boolean result is logged as True or False in the exit record before it is returned.
	/// </summary>
	public bool HasAnyTraceProducts
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_HasAnyTraceProducts";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).HasAnyTraceProducts;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Nullable selection. The getter can return null, and the setter can clear the selection by
	/// assigning null.
	/// </summary>
	public global::Eldeza.CadManualTraceRouting.Commands.ViewModels.TraceProductViewModel? SelectedProduct
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_SelectedProduct";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).SelectedProduct;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		// Each assignment, including setting the same product again, is logged and forwarded. Any
		// same-value handling is left to the wrapped object.
		set
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.set_SelectedProduct";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();
			// The label includes the nullable marker, matching the property's declared type.
			argumentsStringBuilder.Append($"Eldeza.CadManualTraceRouting.Commands.ViewModels.TraceProductViewModel? value = {value} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).SelectedProduct = value;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// The enum value is logged through its ToString, which by default gives the member name.
	/// </summary>
	public global::Eldeza.ModelsRepository.BasicData.TraceAxisKind SelectedTraceAxisKind
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_SelectedTraceAxisKind";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).SelectedTraceAxisKind;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		// Forwards the new axis kind without checking it, so any value of the enum type, named or
		// not, reaches the wrapped object.
		set
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.set_SelectedTraceAxisKind";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();
			argumentsStringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisKind value = {value} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).SelectedTraceAxisKind = value;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Boolean option. Get and set both forward directly and log the value as True or False.
	/// </summary>
	public bool RouteAndIncutUsingOnlyExistingAngles
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_RouteAndIncutUsingOnlyExistingAngles";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).RouteAndIncutUsingOnlyExistingAngles;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		// Each assignment is forwarded even if the value is unchanged. The wrapper does not
		// compare it with the current value.
		set
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.set_RouteAndIncutUsingOnlyExistingAngles";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();
			argumentsStringBuilder.Append($"bool value = {value} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).RouteAndIncutUsingOnlyExistingAngles = value;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// The point fixations are read from the wrapped object on each access. Update and change calls
	/// on it can alter what later reads return.
	/// </summary>
	public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.TraceRouting.PointFixation.IPointFixation> PointFixations
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_PointFixations";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).PointFixations;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Nullable selection among the point fixations. Null is returned and logged as given.
	/// </summary>
	public global::Eldeza.TraceRouting.PointFixation.IPointFixation? SelectedPointFixation
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_SelectedPointFixation";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).SelectedPointFixation;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		// Forwards the selected fixation unchanged. Whether it must belong to PointFixations is
		// left to the wrapped object.
		set
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.set_SelectedPointFixation";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();
			argumentsStringBuilder.Append($"Eldeza.TraceRouting.PointFixation.IPointFixation value = {value} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).SelectedPointFixation = value;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Boolean state read and written through the wrapped object. Its value is logged on every read
	/// and write.
	/// </summary>
	public bool IsRouting
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_IsRouting";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).IsRouting;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		// Setting this flag goes straight to the wrapped object. Listeners learn of the change
		// only if that object raises PropertyChanged, which is forwarded with the wrapper as
		// sender.
		set
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.set_IsRouting";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();
			argumentsStringBuilder.Append($"bool value = {value} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).IsRouting = value;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// A read-only list of per-element view models taken from the wrapped object on each access.
	/// </summary>
	public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.CadManualTraceRouting.Commands.ViewModels.UsedJointElementViewModel> UsedJointElementViewModels
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_UsedJointElementViewModels";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).UsedJointElementViewModels;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Returns the wrapped object's tree view model as it is. Calls made on the returned object do
	/// not go through this wrapper and are not logged.
	/// </summary>
	public global::Eldeza.TraceRouting.Controls.ITraceRoutingProductsTreeViewModel AvailableJointElementsViewModel
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_AvailableJointElementsViewModel";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).AvailableJointElementsViewModel;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// As with the tree view model above, the returned profiles view model is handed out directly,
	/// so calls on it are not logged by this class.
	/// </summary>
	public global::Eldeza.CadTraceRouting.Common.JointElementSelectionProfile.IJointElementsSelectionProfilesViewModel JointElementsSelectionProfilesViewModel
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_JointElementsSelectionProfilesViewModel";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).JointElementsSelectionProfilesViewModel;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// The provider is returned without wrapping. Calls on it bypass this class's logging.
	/// </summary>
	public global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IInformationToRouteTraceProvider InformationToRouteTraceProvider
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_InformationToRouteTraceProvider";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).InformationToRouteTraceProvider;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// The command object itself is returned. Execute and CanExecute on it run without going
	/// through this wrapper.
	/// </summary>
	public global::System.Windows.Input.ICommand GetParametersFromOtherTrace
	{
		get
		{
			const string methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModel.get_GetParametersFromOtherTrace";

			var argumentsStringBuilder = new global::System.Text.StringBuilder();

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

			var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var returnValue = ((global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel)__item2).GetParametersFromOtherTrace;
				stopwatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}

	/// <summary>
	/// Calls made through the view-model interface land here and are sent on to the public method
	/// above, so they are logged too. The in modifier carries the read-only reference through.
	/// </summary>
	void global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel.UpdatePointFixationsValues(in global::Prisarix.Common.ValueObjects.Common.Position3D endTracePoint) => UpdatePointFixationsValues(
		in endTracePoint);

	/// <summary>
	/// Routes interface calls to the public logged method, so base-point updates made through the
	/// interface are logged in the same way as direct calls.
	/// </summary>
	void global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel.UpdatePointFixationsBasePoint(in global::Prisarix.Common.ValueObjects.Common.Position3D constructionBasePoint) => UpdatePointFixationsBasePoint(
		in constructionBasePoint);

	/// <summary>
	/// Routes interface calls to the logged public method, which then calls the wrapped object
	/// through __item2, not this wrapper, so the call is not sent around again.
	/// </summary>
	void global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel.ChangePointFixationsBasePointKeepingFixedPositions(in global::Prisarix.Common.ValueObjects.Common.Position3D constructionBasePoint) => ChangePointFixationsBasePointKeepingFixedPositions(
		in constructionBasePoint);
}
