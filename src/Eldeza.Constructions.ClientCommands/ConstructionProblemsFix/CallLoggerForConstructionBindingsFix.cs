/*
 * Wraps an IConstructionBindingsFix and logs around each FixAsync call. The product id is logged
 * on entry, the call is timed, and a continuation on the returned task logs whether it was
 * canceled, faulted or finished, and how long it took. Synchronous exceptions are logged as errors
 * and rethrown, and a null task is reported as an error and returned.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;

using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Common.Logging;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix;

/// Інтерсептор для корегувача прив'язування об'єкта до конструкції.
[DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConstructionBindingsFix : IConstructionBindingsFix
{
  internal CallLoggerForConstructionBindingsFix(
    IConstructionBindingsFix __value,
    ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(__value);
    Guard.ThrowIf.Argument.IsNull(logger);

    this._logger = logger;
    this.__item0 = (IConstructionBindingsFix)__value;
  }

  public System.Threading.Tasks.Task FixAsync(ProductId productId)
  {
    void SubscribeOnEndOfTask(System.Threading.Tasks.Task task, string methodName, Stopwatch stopwatch)
    {
      // The continuation is left unobserved and not returned, so the caller's task and its outcome
      // stay as the wrapped method produced them.
      task.ContinueWith(completedTask =>
        {
          // Elapsed time is measured from just before the call until the task completes, not until
          // FixAsync returns.
          stopwatch.Stop();
          if (completedTask.IsCanceled)
          {
            _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
          }
          else if (completedTask.IsFaulted)
          {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
          }
          else
          {
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
          }
        }, TaskContinuationOptions.ExecuteSynchronously);
    }

    string identifier = "Eldeza.Constructions.ClientCommands.ConstructionProblemsFix.ConstructionBindingsFix.FixAsync";
    StringBuilder logBuilder = new();
    // The id is written with its ToString into one argument string.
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
      // Returned unchanged, null included.
      return __returnValue;
    }
    catch (Exception e)
    {
      _logger.Error("{MethodName} throws {@Exception}", identifier, e);
      // throw; rethrows without resetting the stack trace.
      throw;
    }
  }

  private readonly ILogger _logger;
  private readonly IConstructionBindingsFix __item0;
}
