/*
 * Wraps a fix-request subscriber and logs around each OnRaise call. The pack is logged at debug
 * level on entry, a stopwatch times the call, and the returned task gets a continuation that logs
 * cancellation, fault or completion time. An exception thrown before a task is returned is logged
 * as an error and rethrown, and a null task is logged as an error and passed back as is.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;

using Eldeza.Constructions.ClientLogic;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;

using Prisarix.Common.Logging;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix;

/// Інтерсептор для конкурентного обробника запитів на виправлення прив'язування конструкції.
[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentConstructionFixRequestHandler : IConcurrentEventSubscriber<object, ConstructionFixRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>
{
  internal CallLoggerForConcurrentConstructionFixRequestHandler(
    object __value,
    ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(__value);
    Guard.ThrowIf.Argument.IsNull(logger);

    this._logger = logger;
    // Both casts throw InvalidCastException when the wrapped object lacks the interface, so
    // construction fails early.
    this.__item0 = (IConcurrentEventSubscriber)__value;
    this.__item1 = (IConcurrentEventSubscriber<object, ConstructionFixRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>)__value;
  }

  public System.Threading.Tasks.Task OnRaise(EventPack<ConstructionFixRequestedEventArgs> pack)
  {
    void SubscribeOnEndOfTask(System.Threading.Tasks.Task task, string methodName, Stopwatch stopwatch)
    {
      // The continuation is not returned, so callers await the original task and get its result or
      // exception unchanged; ExecuteSynchronously runs the logging on the thread that completes
      // the task.
      task.ContinueWith(completedTask =>
        {
          // Stopped here rather than after the call, so the elapsed time covers the whole
          // asynchronous run.
          stopwatch.Stop();
          if (completedTask.IsCanceled)
          {
            _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
          }
          else if (completedTask.IsFaulted)
          {
            // The fault is logged as a warning with the task's AggregateException.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
          }
          else
          {
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
          }
        }, TaskContinuationOptions.ExecuteSynchronously);
    }

    string identifier = "Eldeza.Constructions.ClientCommands.ConstructionProblemsFix.ConcurrentConstructionFixRequestHandler.OnRaise";
    StringBuilder logBuilder = new();
    logBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.Constructions.ClientLogic.ConstructionFixRequestedEventArgs> pack = {pack} ");
    _logger.Debug("{MethodName} is called {Arguments}", identifier, logBuilder.ToString());
    Stopwatch stopwatch = Stopwatch.StartNew();
    try
    {
      System.Threading.Tasks.Task __returnValue = this.__item1.OnRaise(pack);
      if (__returnValue != null) 
      {
        SubscribeOnEndOfTask(__returnValue, identifier, stopwatch);
      }
      else 
      {
        _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", identifier);
      }
      return __returnValue;
    }
    catch (Exception e)
    {
      _logger.Error("{MethodName} throws {@Exception}", identifier, e);
      // A bare throw keeps the original stack trace.
      throw;
    }
  }

  private readonly ILogger _logger;
  private readonly IConcurrentEventSubscriber __item0;
  private readonly IConcurrentEventSubscriber<object, ConstructionFixRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy> __item1;
}
