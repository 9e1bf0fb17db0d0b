/*
 * Wraps one object that acts as both the change-session starter and the change-session notifier,
 * and forwards every call to it with logging through the supplied logger. Each forwarded member
 * logs its name and arguments at Debug, times the inner call with a Stopwatch, and on success logs
 * the elapsed milliseconds and any return value at Debug. On an exception it logs the exception at
 * Warning and rethrows it unchanged. Events are relayed rather than passed through: the
 * constructor hooks the inner object's two events once, and the wrapper keeps its own subscriber
 * lists, which the logged add and remove accessors edit.
 */
using System;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.ProjectExplorer.ViewModels;

[DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProjectTreeChangeSessionCoordinator : IConcurrentProjectTreeChangeSessionStarter, IConcurrentProjectTreeChangeSessionNotifier
{
		/// <summary>
		/// Both interface fields refer to the same object passed to the constructor, cast once to
		/// each interface.
		/// </summary>
		private readonly IConcurrentProjectTreeChangeSessionNotifier _notifier;
		private readonly IConcurrentProjectTreeChangeSessionStarter _starter;
		private readonly ILogger _logger;

		/// <summary>
		/// Holds the ChangeSessionBegan subscribers added through this wrapper; these handlers are
		/// never attached to the inner object.
		/// </summary>
		private event EventHandler _changeSessionBegan;

		event EventHandler IConcurrentProjectTreeChangeSessionNotifier.ChangeSessionBegan
		{
				add
				{
						// Log lines show this literal string, which names the wrapped
						// coordinator's accessor rather than this class.
						string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectTreeChangeSessionCoordinator.add_ChangeSessionBegan";
						StringBuilder arguments = new StringBuilder();
						arguments.Append($"System.EventHandler? value = {value} ");
						_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
						// Only the success path stops the watch and logs the elapsed time; a throw
						// is logged without any timing.
						Stopwatch stopwatch = Stopwatch.StartNew();
						try
						{
								_changeSessionBegan += value;
								stopwatch.Stop();
								_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
						}
						catch (Exception exception)
						{
								_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
								// A bare throw rethrows the original exception with its stack
								// trace, so callers see the same failure they would get without
								// the wrapper.
								throw;
						}
				}
				remove
				{
						string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectTreeChangeSessionCoordinator.remove_ChangeSessionBegan";
						StringBuilder arguments = new StringBuilder();
						arguments.Append($"System.EventHandler? value = {value} ");
						_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
						Stopwatch stopwatch = Stopwatch.StartNew();
						try
						{
								_changeSessionBegan -= value;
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
		/// Runs when the inner object raises ChangeSessionBegan and re-raises it to this wrapper's
		/// subscribers, with the wrapper as sender and the inner args unchanged; with no
		/// subscribers the null-conditional skips the call.
		/// </summary>
		private void OnInnerChangeSessionBegan(object sender, EventArgs args)
		{
				_changeSessionBegan?.Invoke(this, args);
		}

		private event EventHandler _changeSessionEnded;

		event EventHandler IConcurrentProjectTreeChangeSessionNotifier.ChangeSessionEnded
		{
				add
				{
						string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectTreeChangeSessionCoordinator.add_ChangeSessionEnded";
						StringBuilder arguments = new StringBuilder();
						arguments.Append($"System.EventHandler? value = {value} ");
						_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
						Stopwatch stopwatch = Stopwatch.StartNew();
						try
						{
								_changeSessionEnded += value;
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
						string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectTreeChangeSessionCoordinator.remove_ChangeSessionEnded";
						StringBuilder arguments = new StringBuilder();
						arguments.Append($"System.EventHandler? value = {value} ");
						_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
						Stopwatch stopwatch = Stopwatch.StartNew();
						try
						{
								_changeSessionEnded -= value;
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

		private void OnInnerChangeSessionEnded(object sender, EventArgs args)
		{
				_changeSessionEnded?.Invoke(this, args);
		}

		internal CallLoggerForConcurrentProjectTreeChangeSessionCoordinator(object __value, ILogger logger)
		{
				// Both arguments pass the null guard before any field is set or any cast is made.
				Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
				Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
				_logger = logger;
				// Because the same object is cast to both interfaces, construction throws
				// InvalidCastException if the target lacks either one.
				_notifier = (IConcurrentProjectTreeChangeSessionNotifier)__value;
				_starter = (IConcurrentProjectTreeChangeSessionStarter)__value;
				// The inner events are hooked here, so relaying starts at construction, before any
				// outside subscriber has been added.
				_notifier.ChangeSessionBegan += OnInnerChangeSessionBegan;
				_notifier.ChangeSessionEnded += OnInnerChangeSessionEnded;
		}

		public IDisposable BeginChangeSession()
		{
				string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectTreeChangeSessionCoordinator.BeginChangeSession";
				StringBuilder arguments = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				Stopwatch stopwatch = Stopwatch.StartNew();
				try
				{
						// The session object comes straight from the inner starter and is not
						// wrapped, so disposing it is not logged.
						IDisposable result = _starter.BeginChangeSession();
						stopwatch.Stop();
						// The session object itself is passed as ReturnValue, so how it appears
						// depends on how the logger formats that object.
						_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
						return result;
				}
				catch (Exception exception)
				{
						_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
						throw;
				}
		}
}
