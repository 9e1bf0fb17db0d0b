/*
 * Wraps one object that must implement ICommand, IDisposable and IOpenProjectCommand, and logs
 * every call passing through. CanExecute, Execute and Dispose are forwarded to the wrapped object
 * with debug entries around them. Outside CanExecuteChanged subscribers attach to a private event
 * on the proxy. A relay handler, hooked to the inner command in the constructor, re-raises the
 * inner command's notifications on that private event with the proxy as sender. Failures are
 * logged and rethrown unchanged.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
namespace Eldeza.ProjectExplorer.ViewModels.Commands
{
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForOpenProjectCommand : global::System.IDisposable, global::Eldeza.ProjectExplorer.ViewModels.Commands.IOpenProjectCommand, global::System.Windows.Input.ICommand
	{
		/// <summary>
		/// ICommand view of the wrapped object, used for CanExecute, Execute and the constructor's
		/// relay subscription.
		/// </summary>
		readonly global::System.Windows.Input.ICommand __item0;
		readonly global::System.IDisposable __item1;
		readonly global::Eldeza.ProjectExplorer.ViewModels.Commands.IOpenProjectCommand __item2;
		/// <inheritdoc/>
		event global::System.EventHandler? global::System.Windows.Input.ICommand.CanExecuteChanged
		{
			// Handlers go onto the proxy's private event. The inner command only ever sees the
			// single relay handler.
			add
			{
				const string methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.OpenProjectCommand.add_CanExecuteChanged";
				var arguments = new StringBuilder();
				arguments.Append($"System.EventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var watch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// A null value is a no-op for a field-like event.
					System_Windows_Input_ICommand_CanExecuteChanged += value;
					watch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
				}
				catch (global::System.Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					throw;
				}
			}
			// Removal affects only the private event, so the relay handler stays subscribed to the
			// inner command.
			remove
			{
				const string methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.OpenProjectCommand.remove_CanExecuteChanged";
				var arguments = new StringBuilder();
				arguments.Append($"System.EventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var watch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					System_Windows_Input_ICommand_CanExecuteChanged -= value;
					watch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
				}
				catch (global::System.Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					throw;
				}
			}
		}
		/// <summary>
		/// Holds the handlers added through the explicit accessors above; the relay method invokes
		/// it.
		/// </summary>
		private event global::System.EventHandler? System_Windows_Input_ICommand_CanExecuteChanged;
		void System_Windows_Input_ICommand_EventHandler_CanExecuteChanged(object? sender, global::System.EventArgs e)
		{
			// Passes the proxy as sender instead of the inner command. If no handlers are
			// attached, nothing is invoked.
			System_Windows_Input_ICommand_CanExecuteChanged?.Invoke(this, e);
		}
		readonly ILogger _logger;
		internal CallLoggerForOpenProjectCommand(
			object __value,
			ILogger logger)
		{
			global::Guard.ThrowIf.Argument.IsNull(__value);
			global::Guard.ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			// An object lacking any of the three interfaces throws InvalidCastException here, so a
			// half-built proxy is never returned.
			__item0 = (global::System.Windows.Input.ICommand)__value;
			__item1 = (global::System.IDisposable)__value;
			__item2 = (global::Eldeza.ProjectExplorer.ViewModels.Commands.IOpenProjectCommand)__value;
			// Done once, after all casts succeed. From here on, inner CanExecuteChanged raises
			// flow to the proxy's subscribers.
			__item0.CanExecuteChanged += System_Windows_Input_ICommand_EventHandler_CanExecuteChanged;
		}
		/// <inheritdoc/>
		public bool CanExecute(object? parameter)
		{
			const string methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.OpenProjectCommand.CanExecute";
			var arguments = new StringBuilder();
			arguments.Append($"object? parameter = {parameter} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The inner result is returned as is, after a debug entry with the value and
				// elapsed milliseconds.
				var returnValue = __item0.CanExecute(parameter);
				watch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		/// <inheritdoc/>
		public void Execute(object? parameter)
		{
			const string methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.OpenProjectCommand.Execute";
			var arguments = new StringBuilder();
			arguments.Append($"object? parameter = {parameter} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item0.Execute(parameter);
				// Completion time is not recorded. The message marks the inner Execute as async
				// void, so it may still be running when control returns here.
				_logger.Debug("{MethodName} is async void and can't be logged correctly", methodName);
			}
			catch (global::System.Exception exception)
			{
				// Failures from Execute are logged at Error rather than Warning, and the bare
				// throw keeps the original stack trace.
				_logger.Error("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		/// <inheritdoc/>
		public void Dispose()
		{
			const string methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.OpenProjectCommand.Dispose";
			var arguments = new StringBuilder();
			// Dispose has no parameters, so the arguments text is empty, but the entry still
			// follows the common template.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Forwarded through the IDisposable view of the same wrapped object.
				__item1.Dispose();
				watch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}
}
