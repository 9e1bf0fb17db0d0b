/*
 * Wraps a browse-project command behind the same interfaces and writes a debug entry before and
 * after each forwarded call, with the argument text, the return value and the elapsed
 * milliseconds. The constructor casts the one wrapped object to each interface it serves and hooks
 * its CanExecuteChanged. Every later call goes through those stored casts. Changes raised by the
 * wrapped command are re-raised to the proxy's own subscribers, and exceptions are logged and
 * rethrown unchanged.
 */
namespace Eldeza.ProjectExplorer.ViewModels.Commands;

using System;
using System.Diagnostics;
using System.Windows.Input;
using Eldeza.Interceptors;
using Eldeza.ProjectExplorer.ViewModels.Commands;
using Prisarix.Common.Logging;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForBrowseProjectCommand : IDisposable, IBrowseProjectCommand, ICommand
{
	/// <summary>
	/// __value must implement all three interfaces, or the matching cast throws
	/// InvalidCastException. The guards reject a null value or logger first.
	/// </summary>
	internal CallLoggerForBrowseProjectCommand(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		__item0 = (IBrowseProjectCommand)__value;
		__item1 = (ICommand)__value;
		__item2 = (IDisposable)__value;
		// Hooking here, not in the event accessors, gives the wrapped command a single handler
		// however many listeners attach to the proxy.
		__item1.CanExecuteChanged += System_Windows_Input_ICommand_EventHandler_CanExecuteChanged;
	}

	public bool CanExecute(object? parameter)
	{
		// The logged name is the wrapped command's type, so entries read as calls on that command
		// rather than on the proxy.
		var __methodName = $"Eldeza.ProjectExplorer.ViewModels.Commands.BrowseProjectCommand." + nameof(CanExecute);
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"object? parameter = {parameter} ");

		_logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();

		try
		{
			var returnValue = __item1.CanExecute(parameter);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, returnValue, stopwatch.ElapsedMilliseconds);

			return returnValue;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
			// A bare throw keeps the original stack trace for the caller.
			throw;
		}
	}

	public void Execute(object? parameter)
	{
		var __methodName = $"Eldeza.ProjectExplorer.ViewModels.Commands.BrowseProjectCommand." + nameof(Execute);
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"object? parameter = {parameter} ");

		_logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();

		try
		{
			// Only failures raised before the inner Execute returns reach the catch below. If it
			// returns at its first await, the rest of its work is neither timed nor logged here,
			// so no elapsed time is written.
			__item1.Execute(parameter);
			_logger.Debug("{MethodName} is async void and can't be logged correctly", __methodName);
		}
		catch (Exception exception)
		{
			// Failures from Execute are logged at Error, while the other members log at Warning.
			_logger.Error("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}

	public void Dispose()
	{
		var __methodName = $"Eldeza.ProjectExplorer.ViewModels.Commands.BrowseProjectCommand." + nameof(Dispose);
		var arguments = new System.Text.StringBuilder();

		_logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();

		try
		{
			__item2.Dispose();
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}

	private readonly ILogger _logger;
	private readonly IBrowseProjectCommand __item0;
	private readonly ICommand __item1;
	private readonly IDisposable __item2;

	event EventHandler? ICommand.CanExecuteChanged
	{
		add
		{
			var __methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.BrowseProjectCommand.add_CanExecuteChanged";
			var arguments = new System.Text.StringBuilder();
			arguments.Append($"System.EventHandler? value = {value} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();

			try
			{
				// Listeners are kept on the proxy's private event and hear of changes only through
				// the relay handler below.
				System_Windows_Input_ICommand_CanExecuteChanged += value;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
				throw;
			}
		}

		remove
		{
			var __methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.BrowseProjectCommand.remove_CanExecuteChanged";
			var arguments = new System.Text.StringBuilder();
			arguments.Append($"System.EventHandler? value = {value} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();

			try
			{
				System_Windows_Input_ICommand_CanExecuteChanged -= value;
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
				throw;
			}
		}
	}

	private event EventHandler? System_Windows_Input_ICommand_CanExecuteChanged;
	private void System_Windows_Input_ICommand_EventHandler_CanExecuteChanged(object? sender, EventArgs e)
	{
		// Passing this instead of sender makes listeners see the proxy, the object they subscribed
		// to, as the source.
		System_Windows_Input_ICommand_CanExecuteChanged?.Invoke(this, e);
	}
}
