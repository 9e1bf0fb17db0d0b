/*
 * Stands in for a close-project command and forwards each interface call to the wrapped object,
 * logging the call with its arguments, then the return value or completion time, or the exception
 * before rethrowing it. Besides the command members, it also forwards SetIsProjectOpen, so code
 * that flips the open state goes through the same logging. The wrapped object is cast once per
 * interface in the constructor. Its CanExecuteChanged is relayed to the proxy's own listeners with
 * the proxy as sender.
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
internal sealed class CallLoggerForCloseProjectCommand : IDisposable, ICloseProjectCommand, ICommand
{
	/// <summary>
	/// Each cast below throws InvalidCastException if __value lacks that interface. Null arguments
	/// are caught by the guards before any cast.
	/// </summary>
	internal CallLoggerForCloseProjectCommand(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		__item0 = (ICloseProjectCommand)__value;
		__item1 = (ICommand)__value;
		__item2 = (IDisposable)__value;
		// The relay handler stays attached to the wrapped command from here on. Subscribers to the
		// proxy are never added to the wrapped command directly.
		__item1.CanExecuteChanged += System_Windows_Input_ICommand_EventHandler_CanExecuteChanged;
	}

	public void SetIsProjectOpen(bool isOpen)
	{
		var __methodName = $"Eldeza.ProjectExplorer.ViewModels.Commands.CloseProjectCommand." + nameof(SetIsProjectOpen);
		var arguments = new System.Text.StringBuilder();
		// The bool is written as True or False, e.g. "bool isOpen = True ".
		arguments.Append($"bool isOpen = {isOpen} ");

		_logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();

		try
		{
			// The stopwatch is stopped only on success, so a failing call logs the exception
			// without a duration.
			__item0.SetIsProjectOpen(isOpen);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}

	public bool CanExecute(object? parameter)
	{
		// The prefix names the wrapped command's type, so log entries group under that command and
		// not under this proxy.
		var __methodName = $"Eldeza.ProjectExplorer.ViewModels.Commands.CloseProjectCommand." + nameof(CanExecute);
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
			throw;
		}
	}

	public void Execute(object? parameter)
	{
		var __methodName = $"Eldeza.ProjectExplorer.ViewModels.Commands.CloseProjectCommand." + nameof(Execute);
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"object? parameter = {parameter} ");

		_logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();

		try
		{
			// If the inner Execute returns before its work ends, later failures bypass this catch,
			// so only the call itself is logged.
			__item1.Execute(parameter);
			_logger.Debug("{MethodName} is async void and can't be logged correctly", __methodName);
		}
		catch (Exception exception)
		{
			// Execute logs failures at Error, one level above the Warning used by the other
			// members.
			_logger.Error("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}

	public void Dispose()
	{
		var __methodName = $"Eldeza.ProjectExplorer.ViewModels.Commands.CloseProjectCommand." + nameof(Dispose);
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
	private readonly ICloseProjectCommand __item0;
	private readonly ICommand __item1;
	private readonly IDisposable __item2;

	event EventHandler? ICommand.CanExecuteChanged
	{
		add
		{
			var __methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.CloseProjectCommand.add_CanExecuteChanged";
			var arguments = new System.Text.StringBuilder();
			arguments.Append($"System.EventHandler? value = {value} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();

			try
			{
				// A null value is accepted and leaves the invocation list unchanged, but it is
				// still logged as a call.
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
			var __methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.CloseProjectCommand.remove_CanExecuteChanged";
			var arguments = new System.Text.StringBuilder();
			arguments.Append($"System.EventHandler? value = {value} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();

			try
			{
				// Removing a handler that was never added does nothing and still logs as a normal
				// return.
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
		// Re-raising with this as sender lets listeners compare the sender with the proxy they
		// hold.
		System_Windows_Input_ICommand_CanExecuteChanged?.Invoke(this, e);
	}
}
