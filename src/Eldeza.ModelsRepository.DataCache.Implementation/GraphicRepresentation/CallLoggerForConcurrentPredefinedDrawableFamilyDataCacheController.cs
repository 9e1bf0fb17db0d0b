/*
 * Wraps another IConcurrentPredefinedDrawableFamilyDataCacheController and logs each call to
 * GetOrAddDataCacheEntry. Before the call it writes a Debug entry with the argument. After the
 * call it writes a Debug entry with the result and the elapsed milliseconds. If the wrapped call
 * throws, it writes a Warning carrying the exception and then rethrows it unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.DataCacheControllers;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.GraphicRepresentation;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.GraphicRepresentation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPredefinedDrawableFamilyDataCacheController : IConcurrentPredefinedDrawableFamilyDataCacheController
{
  private readonly IConcurrentPredefinedDrawableFamilyDataCacheController __item0;
  private readonly ILogger _logger;

  internal CallLoggerForConcurrentPredefinedDrawableFamilyDataCacheController(
    IConcurrentPredefinedDrawableFamilyDataCacheController __value, ILogger logger)
  {
    // Both nulls are rejected before any field is set, so no half-built proxy exists.
    Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
    Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
    _logger = logger;
    __item0 = __value;
  }

  #region Implementation of IConcurrentPredefinedDrawableFamilyDataCacheController

  public IDataCacheEntry<IDrawableFamilyData> GetOrAddDataCacheEntry(FamilyId familyId)
  {
    // The logged name always uses ConcurrentPredefinedDrawableFamilyDataCacheController, whatever
    // concrete type __item0 holds.
    var methodName =
      $"{typeof(ConcurrentPredefinedDrawableFamilyDataCacheController).FullName}.{nameof(this.GetOrAddDataCacheEntry)}";
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId {nameof(familyId)} = {familyId} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      var __result__ = __item0.GetOrAddDataCacheEntry(familyId);
      // The stopwatch is stopped only on success, so a failing call logs no elapsed time.
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result__, stopwatch.ElapsedMilliseconds);
      return __result__;
    }
    catch (Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      // A bare throw keeps the original stack trace, so callers see the wrapped controller's
      // failure exactly as thrown.
      throw;
    }
  }

  #endregion
}
