/*
 * Logging proxy around a single object that must implement ICommand, IDisposable and
 * INewProjectFromTemplateCommand. CanExecute, Execute and Dispose are forwarded to the wrapped
 * object with a debug entry before the call. The proxy also logs afterwards: CanExecute and
 * Dispose get the elapsed milliseconds, and Execute gets a fixed message. Handlers for
 * CanExecuteChanged are stored on the proxy's own private event. The constructor subscribes a
 * relay handler to the inner command, and that handler re-raises each inner notification to those
 * subscribers with the proxy as sender. Any exception from a forwarded call or an add/remove is
 * logged and rethrown.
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
	internal sealed class CallLoggerForNewProjectFromTemplateCommand : global::System.IDisposable, global::Eldeza.ProjectExplorer.ViewModels.Commands.INewProjectFromTemplateCommand, global::System.Windows.Input.ICommand
	{
		/// <summary>
		/// The wrapped object viewed as ICommand. It serves CanExecute and Execute and carries the
		/// relay subscription made in the constructor.
		/// </summary>
		readonly global::System.Windows.Input.ICommand __item0;
		readonly global::System.IDisposable __item1;
		readonly global::Eldeza.ProjectExplorer.ViewModels.Commands.INewProjectFromTemplateCommand __item2;
		/// <inheritdoc/>
		event global::System.EventHandler? global::System.Windows.Input.ICommand.CanExecuteChanged
		{
			// Adds the handler to the proxy's private event, not to the inner command. The handler
			// is reached through the relay subscribed in the constructor.
			add
			{
				const string methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.NewProjectFromTemplateCommand.add_CanExecuteChanged";
				var arguments = new StringBuilder();
				arguments.Append($"System.EventHandler? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var watch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// Adding a null handler to a field-like event leaves it unchanged.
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
			// Removes only from the private event. The constructor's relay subscription on the
			// inner command stays in place.
			remove
			{
				const string methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.NewProjectFromTemplateCommand.remove_CanExecuteChanged";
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
		/// Backing event for the explicit CanExecuteChanged accessors; it holds the handlers that
		/// outside code subscribed.
		/// </summary>
		private event global::System.EventHandler? System_Windows_Input_ICommand_CanExecuteChanged;
		void System_Windows_Input_ICommand_EventHandler_CanExecuteChanged(object? sender, global::System.EventArgs e)
		{
			// Replaces the original sender with the proxy, so subscribers see the object they
			// subscribed to. It does nothing when there are no subscribers.
			System_Windows_Input_ICommand_CanExecuteChanged?.Invoke(this, e);
		}
		readonly ILogger _logger;
		internal CallLoggerForNewProjectFromTemplateCommand(
			object __value,
			ILogger logger)
		{
			global::Guard.ThrowIf.Argument.IsNull(__value);
			global::Guard.ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			// Each cast throws InvalidCastException unless the object implements that interface,
			// so construction fails at once for an object missing any of the three.
			__item0 = (global::System.Windows.Input.ICommand)__value;
			__item1 = (global::System.IDisposable)__value;
			__item2 = (global::Eldeza.ProjectExplorer.ViewModels.Commands.INewProjectFromTemplateCommand)__value;
			// Subscribed after the casts, so a failed cast leaves no handler attached to the inner
			// command.
			__item0.CanExecuteChanged += System_Windows_Input_ICommand_EventHandler_CanExecuteChanged;
		}
		/// <inheritdoc/>
		public bool CanExecute(object? parameter)
		{
			const string methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.NewProjectFromTemplateCommand.CanExecute";
			var arguments = new StringBuilder();
			arguments.Append($"object? parameter = {parameter} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Forwarded unchanged. The result is logged with the elapsed time before it is
				// returned.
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
			const string methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.NewProjectFromTemplateCommand.Execute";
			var arguments = new StringBuilder();
			arguments.Append($"object? parameter = {parameter} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item0.Execute(parameter);
				// Only a fixed message follows the call; the stopwatch reading is not reported.
				// The message treats the inner Execute as async void, whose work can continue
				// after this call returns.
				_logger.Debug("{MethodName} is async void and can't be logged correctly", methodName);
			}
			catch (global::System.Exception exception)
			{
				// Logged at Error level, while the other members log failures as Warning. The
				// exception is then rethrown with its stack trace intact.
				_logger.Error("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		/// <inheritdoc/>
		public void Dispose()
		{
			const string methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.NewProjectFromTemplateCommand.Dispose";
			var arguments = new StringBuilder();
			// Dispose takes no arguments, so the builder is empty, but the same template keeps the
			// entry format uniform.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Disposal goes through the IDisposable view of the wrapped object.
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
