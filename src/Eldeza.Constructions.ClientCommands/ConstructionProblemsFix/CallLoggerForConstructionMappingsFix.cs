/*
 * Wraps an IConstructionMappingsFix so that each FixAsync call is logged: the product id at debug
 * level on entry, then the outcome of the returned task (canceled, faulted or completed) with
 * elapsed milliseconds. If the wrapped call throws before producing a task, the exception is
 * logged as an error and rethrown, and a null task is logged as an error and returned to the
 * caller.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;

using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Common.Logging;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix;

/// Инстерцептор для исправителя расположения объёмов в пространстве проекта.
[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConstructionMappingsFix : IConstructionMappingsFix
{
  internal CallLoggerForConstructionMappingsFix(
    IConstructionMappingsFix __value,
    ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(__value);
    Guard.ThrowIf.Argument.IsNull(logger);

    this._logger = logger;
    this.__item0 = (IConstructionMappingsFix)__value;
  }

  public System.Threading.Tasks.Task FixAsync(ProductId productId)
  {
    void SubscribeOnEndOfTask(System.Threading.Tasks.Task task, string methodName, Stopwatch stopwatch)
    {
      // ExecuteSynchronously keeps the logging on the completing thread; the continuation's own
      // task is discarded, so logging never alters what the caller awaits.
      task.ContinueWith(completedTask =>
        {
          // Stopping here makes the timing cover the full asynchronous run.
          stopwatch.Stop();
          if (completedTask.IsCanceled)
          {
            _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
          }
          else if (completedTask.IsFaulted)
          {
            // Faults go out as warnings carrying the task's AggregateException.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
          }
          else
          {
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
          }
        }, TaskContinuationOptions.ExecuteSynchronously);
    }

    string identifier = "Eldeza.Constructions.ClientCommands.ConstructionProblemsFix.ConstructionMappingsFix.FixAsync";
    StringBuilder logBuilder = new();
    logBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductId productId = {productId} ");
    _logger.Debug("{MethodName} is called {Arguments}", identifier, logBuilder.ToString());
    Stopwatch stopwatch = Stopwatch.StartNew();
    try
    {
      System.Threading.Tasks.Task __returnValue = this.__item0.FixAsync(productId);
      if (__returnValue != null) 
      {
        SubscribeOnEndOfTask(__returnValue, identifier, stopwatch);
      }
      else 
      {
        _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", identifier);
      }
      // Even a null task is handed back unchanged.
      return __returnValue;
    }
    catch (Exception e)
    {
      _logger.Error("{MethodName} throws {@Exception}", identifier, e);
      // Rethrown with the original stack trace.
      throw;
    }
  }

  private readonly ILogger _logger;
  private readonly IConstructionMappingsFix __item0;
}
