/*
 * Logs calls to a grip group data cache controller that serves both the base and the old
 * controller interfaces. One object is stored under two typed references. The ProductInstanceId
 * and FamilyId overloads of GetOrAddCacheEntries go through __item0, while the family overload and
 * SynchronizeDataCache go through __item1. Each method writes a Debug entry with its argument
 * before the call and a Debug entry with the result and elapsed milliseconds after it. If the call
 * throws, it writes a Warning with the exception and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Grips;

/// <summary>
/// The debugger does not stop inside these forwarding methods when stepping.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentGripGroupDataCacheController : IConcurrentOldGripGroupDataCacheController
{
  /// <summary>
  /// __item0 and __item1 are the same object, seen through the base interface and through the
  /// derived one.
  /// </summary>
  private readonly IConcurrentGripGroupDataCacheController __item0;
  private readonly IConcurrentOldGripGroupDataCacheController __item1;
  private readonly ILogger _logger;

  /// <summary>
  /// Takes object so one instance can be cast to both interfaces; a value that does not implement
  /// IConcurrentOldGripGroupDataCacheController fails a cast here with InvalidCastException, after
  /// the null checks.
  /// </summary>
  internal CallLoggerForConcurrentGripGroupDataCacheController(object __value, ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
    Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
    _logger = logger;
    __item0 = (IConcurrentGripGroupDataCacheController)__value;
    __item1 = (IConcurrentOldGripGroupDataCacheController)__value;
  }

  #region Implementation of IConcurrentGripGroupDataCacheController

  public IReadOnlyList<IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup>> GetOrAddCacheEntries(
    ProductInstanceId productInstanceId)
  {
    // All four methods log under ConcurrentGripGroupDataCacheController's full name. The three
    // overloads also share the name GetOrAddCacheEntries, so only the logged argument type tells
    // them apart.
    var methodName = $"{typeof(ConcurrentGripGroupDataCacheController).FullName}.{nameof(this.GetOrAddCacheEntries)}";
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId {nameof(productInstanceId)} = {productInstanceId} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      var __result__ = __item0.GetOrAddCacheEntries(productInstanceId);
      // The stopwatch is stopped only on success, so a thrown call logs no duration.
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result__, stopwatch.ElapsedMilliseconds);
      return __result__;
    }
    catch (Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      // A bare throw rethrows with the original stack trace after the Warning is written.
      throw;
    }
  }

  public IReadOnlyList<IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup>> GetOrAddCacheEntries(
    FamilyId familyId)
  {
    var methodName = $"{typeof(ConcurrentGripGroupDataCacheController).FullName}.{nameof(this.GetOrAddCacheEntries)}";
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId {nameof(familyId)} = {familyId} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      var __result__ = __item0.GetOrAddCacheEntries(familyId);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result__, stopwatch.ElapsedMilliseconds);
      return __result__;
    }
    catch (Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  #endregion

  #region Implementation of IConcurrentOldGripGroupDataCacheController

  public IReadOnlyList<IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup>> GetOrAddCacheEntries(
    IReadOnlyPredefinedFamily family)
  {
    var methodName = $"{typeof(ConcurrentGripGroupDataCacheController).FullName}.{nameof(this.GetOrAddCacheEntries)}";
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily {nameof(family)} = {family} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      // Only this overload is declared on the derived interface, so it is reached through __item1.
      var __result__ = __item1.GetOrAddCacheEntries(family);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result__, stopwatch.ElapsedMilliseconds);
      return __result__;
    }
    catch (Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  public void SynchronizeDataCache(ReadOnlySet<FamilyId> familyIds)
  {
    var methodName = $"{typeof(ConcurrentGripGroupDataCacheController).FullName}.{nameof(this.SynchronizeDataCache)}";
    var arguments = new StringBuilder();
    // The set itself is not formatted, and the logged argument is a fixed literal, so this entry
    // never shows which family ids were passed.
    arguments.Append("Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<Eldeza.ModelsRepository.DataProvider.FamilyId> familyIds = RefLike type without ToString() method ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      __item1.SynchronizeDataCache(familyIds);
      stopwatch.Stop();
      // A void call has no return value to log, so only the elapsed time is recorded.
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
      return;
    }
    catch (Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  #endregion
}
