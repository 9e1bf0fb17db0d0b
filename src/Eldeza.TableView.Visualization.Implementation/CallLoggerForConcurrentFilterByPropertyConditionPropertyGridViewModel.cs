/*
 * Wraps one object that implements a filter-by-property-condition property grid view model, a
 * concurrent property grid view model and INotifyPropertyChanged, and forwards each member to that
 * object while logging the call. Every forwarded member follows the same path. It logs the entry
 * and its arguments at Debug, times the inner call with a Stopwatch, then logs the result and the
 * elapsed milliseconds at Debug. If the call throws, it logs the exception as a Warning and
 * rethrows it unchanged. Property change notifications from the wrapped object are raised again to
 * the wrapper's own subscribers, with the wrapper as sender.
 */
namespace Eldeza.TableView.Visualization.Implementation
{
	/// <summary>
	/// DebuggerStepThrough makes the debugger step over these wrapper members, so stepping into a
	/// call skips the logging code.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentFilterByPropertyConditionPropertyGridViewModel : global::System.ComponentModel.INotifyPropertyChanged, Eldeza.TableView.Visualization.ViewModels.IConcurrentFilterByPropertyConditionPropertyGridViewModel, Eldeza.PropertyPage.Gui.PropertyGrid.IConcurrentPropertyGridViewModel
	{
		/// <summary>
		/// These three fields hold the same object, cast once to each interface in the constructor.
		/// Each member reads through the field whose interface declares it.
		/// </summary>
		private readonly Eldeza.TableView.Visualization.ViewModels.IConcurrentFilterByPropertyConditionPropertyGridViewModel __item0;
		private readonly Eldeza.PropertyPage.Gui.PropertyGrid.IConcurrentPropertyGridViewModel __item1;
		private readonly global::System.ComponentModel.INotifyPropertyChanged __item2;
		private readonly Prisarix.Common.Logging.ILogger _logger;

		/// <summary>
		/// Holds the wrapper's own subscribers. Handlers added through the interface event are
		/// stored here, not on the wrapped object, and are reached only through the relay method
		/// below.
		/// </summary>
		private event global::System.ComponentModel.PropertyChangedEventHandler System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

		event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
		{
			add
			{
				// The logged name is the wrapped type's name, not the wrapper's, so log entries
				// read as calls on the wrapped view model.
				string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentFilterByPropertyConditionPropertyGridViewModel.add_PropertyChanged";
				global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
				// Interpolating a delegate writes the text its ToString returns. A null value
				// writes nothing after the equals sign.
				arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// Combining a null value leaves the invocation list unchanged. Adding the same
					// handler twice makes it run twice per notification.
					System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (global::System.Exception __exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
					// A bare throw keeps the original stack trace. On this path the stopwatch is
					// never stopped and no elapsed time is logged.
					throw;
				}
			}
			remove
			{
				string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentFilterByPropertyConditionPropertyGridViewModel.remove_PropertyChanged";
				global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
				arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// Removing a handler that was never added leaves the list unchanged without an
					// error. If the same handler was added twice, only one copy is removed.
					System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (global::System.Exception __exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Subscribed to the wrapped object in the constructor, this relays each of its
		/// notifications to the wrapper's subscribers.
		/// </summary>
		private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
		{
			// The sender is replaced by this wrapper while the event arguments pass through
			// unchanged, so subscribers see the wrapper as the source. The null-conditional call
			// skips raising when nobody has subscribed.
			System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, e);
		}

		/// <summary>
		/// The null checks come first because an explicit cast lets null through, and a null
		/// __value would otherwise fail only at the subscription. An object that lacks any one of
		/// the three interfaces fails at its cast with an InvalidCastException.
		/// </summary>
		internal CallLoggerForConcurrentFilterByPropertyConditionPropertyGridViewModel(object __value, Prisarix.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");
			_logger = logger;
			__item0 = (Eldeza.TableView.Visualization.ViewModels.IConcurrentFilterByPropertyConditionPropertyGridViewModel)__value;
			__item1 = (Eldeza.PropertyPage.Gui.PropertyGrid.IConcurrentPropertyGridViewModel)__value;
			__item2 = (global::System.ComponentModel.INotifyPropertyChanged)__value;
			// This subscription must come after the casts, because it is made through __item2.
			__item2.PropertyChanged += System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged;
		}

		public Eldeza.PropertyPage.Interfaces.ObjectDescription ObjectDescription
		{
			get
			{
				string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentFilterByPropertyConditionPropertyGridViewModel.get_ObjectDescription";
				global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
				// A getter has no arguments, so the entry log carries an empty Arguments string.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					var result = __item1.ObjectDescription;
					stopwatch.Stop();
					// ElapsedMilliseconds is a whole count, so a call that takes 0.7 ms is logged
					// as 0.
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
					return result;
				}
				catch (global::System.Exception __exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
					throw;
				}
			}
			set
			{
				string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentFilterByPropertyConditionPropertyGridViewModel.set_ObjectDescription";
				global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
				arguments.Append($"Eldeza.PropertyPage.Interfaces.ObjectDescription? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					__item1.ObjectDescription = value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (global::System.Exception __exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
					throw;
				}
			}
		}
		/// <summary>
		/// Only a getter is forwarded here, matching the read access the wrapper exposes for this
		/// property.
		/// </summary>
		public Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.PropertyGridEditorResolver PropertyGridEditorResolver
		{
			get
			{
				string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentFilterByPropertyConditionPropertyGridViewModel.get_PropertyGridEditorResolver";
				global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					var result = __item1.PropertyGridEditorResolver;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
					return result;
				}
				catch (global::System.Exception __exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
					throw;
				}
			}
		}
	}
}
