/*
 * Wraps a value-input view model and forwards its Value property with logging. Each get and set
 * logs the value read or written and the elapsed milliseconds at Debug, and logs any exception at
 * Warning before rethrowing it. PropertyChanged from the inner object is relayed through the
 * wrapper's own subscriber list with the wrapper as sender, so listeners bound to the wrapper see
 * changes made through either object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The class is public but its constructor is internal, so only code in this assembly can create
/// one.
/// </summary>
[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClass]
public sealed class CallLoggerForConcurrentValueInputViewModel : IConcurrentValueInputViewModel, INotifyPropertyChanged
{
		private readonly IConcurrentValueInputViewModel _viewModel;
		private readonly INotifyPropertyChanged _propertyNotifier;
		private readonly ILogger _logger;

		private event PropertyChangedEventHandler _propertyChanged;

		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
		{
				add
				{
						string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentValueInputViewModel.add_PropertyChanged";
						StringBuilder arguments = new StringBuilder();
						arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
						_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
						Stopwatch stopwatch = Stopwatch.StartNew();
						try
						{
								_propertyChanged += value;
								stopwatch.Stop();
								_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
						}
						catch (Exception exception)
						{
								_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
								throw;
						}
				}
				remove
				{
						string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentValueInputViewModel.remove_PropertyChanged";
						StringBuilder arguments = new StringBuilder();
						arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
						_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
						Stopwatch stopwatch = Stopwatch.StartNew();
						try
						{
								_propertyChanged -= value;
								stopwatch.Stop();
								_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
						}
						catch (Exception exception)
						{
								_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
								throw;
						}
				}
		}

		/// <summary>
		/// If the inner setter raises PropertyChanged, that notification arrives here during the
		/// forwarded set and reaches the wrapper's subscribers with the wrapper as sender.
		/// </summary>
		private void OnInnerPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
				_propertyChanged?.Invoke(this, args);
		}

		internal CallLoggerForConcurrentValueInputViewModel(object __value, ILogger logger)
		{
				Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
				Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
				_logger = logger;
				// Construction throws InvalidCastException if the target does not implement both
				// interfaces.
				_viewModel = (IConcurrentValueInputViewModel)__value;
				_propertyNotifier = (INotifyPropertyChanged)__value;
				_propertyNotifier.PropertyChanged += OnInnerPropertyChanged;
		}

		public string Value
		{
				get
				{
						string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentValueInputViewModel.get_Value";
						StringBuilder arguments = new StringBuilder();
						_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
						Stopwatch stopwatch = Stopwatch.StartNew();
						try
						{
								string result = _viewModel.Value;
								stopwatch.Stop();
								_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
								return result;
						}
						catch (Exception exception)
						{
								_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
								throw;
						}
				}
				set
				{
						string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentValueInputViewModel.set_Value";
						StringBuilder arguments = new StringBuilder();
						// The entered string is written to the log verbatim at Debug level; a null
						// value interpolates as nothing after "value = ".
						arguments.Append($"string value = {value} ");
						_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
						Stopwatch stopwatch = Stopwatch.StartNew();
						try
						{
								// The wrapper keeps no copy of Value, so every get reads the inner
								// object and logs whatever it held at that moment.
								_viewModel.Value = value;
								stopwatch.Stop();
								_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
						}
						catch (Exception exception)
						{
								_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
								throw;
						}
				}
		}
}
