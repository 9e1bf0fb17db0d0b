/*
 * Puts a logging proxy in front of a new-project command: each interface call is forwarded to the
 * wrapped object with a debug entry for the call and its result or duration, and any exception is
 * logged and rethrown. The constructor casts the wrapped object once per interface. Here the
 * ICommand cast sits in __item0, which CanExecute, Execute and the event hookup use.
 * CanExecuteChanged from the wrapped command reaches the proxy's subscribers through a private
 * relay event.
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
internal sealed class CallLoggerForNewProjectCommand : IDisposable, INewProjectCommand, ICommand
{
	/// <summary>
	/// The casts below throw InvalidCastException when __value lacks any of the three interfaces,
	/// after the null guards have passed.
	/// </summary>
	internal CallLoggerForNewProjectCommand(object __value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		__item0 = (ICommand)__value;
		__item1 = (IDisposable)__value;
		__item2 = (INewProjectCommand)__value;
		// One subscription for the proxy's lifetime; the proxy's own add and remove only touch its
		// private event.
		__item0.CanExecuteChanged += System_Windows_Input_ICommand_EventHandler_CanExecuteChanged;
	}

	public bool CanExecute(object? parameter)
	{
		var __methodName = $"Eldeza.ProjectExplorer.ViewModels.Commands.NewProjectCommand." + nameof(CanExecute);
		var arguments = new System.Text.StringBuilder();
		// A null parameter formats as an empty string, so the entry ends with "parameter =  ".
		arguments.Append($"object? parameter = {parameter} ");

		_logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();

		try
		{
			// A thrown exception skips the return-value log and goes to the Warning entry below.
			var returnValue = __item0.CanExecute(parameter);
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
		var __methodName = $"Eldeza.ProjectExplorer.ViewModels.Commands.NewProjectCommand." + nameof(Execute);
		var arguments = new System.Text.StringBuilder();
		arguments.Append($"object? parameter = {parameter} ");

		_logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();

		try
		{
			// The message logged after this call replaces a duration, since the inner Execute may
			// return before its work completes.
			__item0.Execute(parameter);
			_logger.Debug("{MethodName} is async void and can't be logged correctly", __methodName);
		}
		catch (Exception exception)
		{
			_logger.Error("{MethodName} throws {@Exception}", __methodName, exception);
			throw;
		}
	}

	public void Dispose()
	{
		var __methodName = $"Eldeza.ProjectExplorer.ViewModels.Commands.NewProjectCommand." + nameof(Dispose);
		var arguments = new System.Text.StringBuilder();

		_logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();

		try
		{
			// Dispose is logged like the other calls, with an empty argument list.
			__item1.Dispose();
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
	private readonly ICommand __item0;
	private readonly IDisposable __item1;
	private readonly INewProjectCommand __item2;

	event EventHandler? ICommand.CanExecuteChanged
	{
		add
		{
			var __methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.NewProjectCommand.add_CanExecuteChanged";
			var arguments = new System.Text.StringBuilder();
			arguments.Append($"System.EventHandler? value = {value} ");

			_logger.Debug("{MethodName} is called {Arguments}", __methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();

			try
			{
				// Subscribers join the proxy's private event, which the relay handler below
				// raises.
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
			var __methodName = "Eldeza.ProjectExplorer.ViewModels.Commands.NewProjectCommand.remove_CanExecuteChanged";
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
		// The proxy, not the wrapped command, is passed as sender.
		System_Windows_Input_ICommand_CanExecuteChanged?.Invoke(this, e);
	}
}
