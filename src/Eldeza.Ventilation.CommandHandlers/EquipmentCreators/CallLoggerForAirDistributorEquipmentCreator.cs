/*
 * Two proxies implement IVentilationEquipmentCreator by forwarding each call to a wrapped creator
 * and wrapping it in logging. They differ only in the method names they log under. For each call,
 * a Debug entry with the formatted arguments is written first. A stopwatch then times the
 * forwarded call, and a second Debug entry carries the result and the milliseconds. Neither proxy
 * keeps state beyond the wrapped creator and the logger, both fixed at construction, so calls may
 * follow in any order.
 */
using System;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common;
using Prisarix.Common.Logging;
using Stopwatch = System.Diagnostics.Stopwatch;

namespace Eldeza.Ventilation.CommandHandlers.EquipmentCreators;

/// <summary>
/// Logging proxy: records each call with its arguments, the result and the elapsed milliseconds,
/// and logs exceptions at warning level before rethrowing them unchanged.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForAirDistributorEquipmentCreator : IVentilationEquipmentCreator
{
  /// <summary>
  /// Receives every forwarded call; the proxy hands its results back without inspecting or changing
  /// them.
  /// </summary>
  private readonly IVentilationEquipmentCreator _inner;
  private readonly ILogger _logger;

  internal CallLoggerForAirDistributorEquipmentCreator(IVentilationEquipmentCreator inner, ILogger logger)
  {
    // Both checks run before either field is assigned, so a proxy is never built around a missing
    // creator or logger.
    Guard.ThrowIf.Argument.IsNull(inner);
    Guard.ThrowIf.Argument.IsNull(logger);

    _logger = logger;
    _inner = inner;
  }

  public IFallibleCommandOutput<EmptyOutput> Create(IProduct product, ReadOnlyList<EquipmentConnection> connections,
    EquipmentCreationParameters parameters)
  {
    // The logged name points at AirDistributorEquipmentCreator, not at the proxy class, so log
    // entries are grouped under the wrapped creator.
    const string methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.AirDistributorEquipmentCreator.Create";

    // Each argument becomes "type name = value" followed by a space. Product and parameters are
    // formatted through string interpolation, while connections gets a fixed note instead of its
    // contents.
    var arguments = new StringBuilder()
      .Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ")
      .Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Ventilation.CommandHandlers.EquipmentConnection> connections = RefLike type without ToString() method ")
      .Append($"Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters = {parameters} ")
      .ToString();

    // This entry is written before the stopwatch starts, so the time spent logging arguments is
    // not counted in the reported milliseconds.
    _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);

    var stopwatch = Stopwatch.StartNew();
    try
    {
      // A failure returned inside the IFallibleCommandOutput is not an exception. It reaches the
      // Debug entry below as the return value, and only thrown exceptions reach the Warning
      // branch.
      var output = _inner.Create(product, connections, parameters);
      // The stopwatch is stopped only on success, so the timing covers just the inner call; failed
      // calls log no time.
      stopwatch.Stop();
      // ElapsedMilliseconds is a whole number of milliseconds, so an inner call taking 0.4 ms is
      // logged as 0 ms.
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, output,
        stopwatch.ElapsedMilliseconds);
      return output;
    }
    catch (Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      // A bare throw keeps the original stack trace.
      throw;
    }
  }

  public VentilationEquipmentType EquipmentType
  {
    get
    {
      const string methodName =
        "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.AirDistributorEquipmentCreator.get_EquipmentType";

      // The property getter is logged and timed the same way as Create, with an empty argument
      // list.
      _logger.Debug("{MethodName} is called {Arguments}", methodName, string.Empty);

      var stopwatch = Stopwatch.StartNew();
      try
      {
        // An exception thrown by the inner getter is logged at Warning and rethrown, just as in
        // Create.
        var equipmentType = _inner.EquipmentType;
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, equipmentType,
          stopwatch.ElapsedMilliseconds);
        return equipmentType;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }
  }
}

/// <summary>
/// Same logging proxy as above, here logging under VentilationBendCreator.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForVentilationBendCreator : IVentilationEquipmentCreator
{
  /// <summary>
  /// Supplied once through the constructor and never reassigned, so every call on this proxy goes
  /// to the same creator.
  /// </summary>
  private readonly IVentilationEquipmentCreator _inner;
  private readonly ILogger _logger;

  internal CallLoggerForVentilationBendCreator(IVentilationEquipmentCreator inner, ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(inner);
    Guard.ThrowIf.Argument.IsNull(logger);

    _logger = logger;
    _inner = inner;
  }

  public IFallibleCommandOutput<EmptyOutput> Create(IProduct product, ReadOnlyList<EquipmentConnection> connections,
    EquipmentCreationParameters parameters)
  {
    // Apart from this name, Create follows exactly the same steps as in the first proxy, so its
    // entries are grouped under VentilationBendCreator.
    const string methodName = "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationBendCreator.Create";

    var arguments = new StringBuilder()
      .Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ")
      .Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Ventilation.CommandHandlers.EquipmentConnection> connections = RefLike type without ToString() method ")
      .Append($"Eldeza.Ventilation.Commands.EquipmentCreationParameters parameters = {parameters} ")
      .ToString();

    _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);

    // If the inner creator throws, the stopwatch is left running and discarded, and the Warning
    // entry carries no time.
    var stopwatch = Stopwatch.StartNew();
    try
    {
      var output = _inner.Create(product, connections, parameters);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, output,
        stopwatch.ElapsedMilliseconds);
      return output;
    }
    catch (Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  public VentilationEquipmentType EquipmentType
  {
    get
    {
      const string methodName =
        "Eldeza.Ventilation.CommandHandlers.EquipmentCreators.VentilationBendCreator.get_EquipmentType";

      _logger.Debug("{MethodName} is called {Arguments}", methodName, string.Empty);

      var stopwatch = Stopwatch.StartNew();
      try
      {
        // An exception thrown here skips the timing entry, is logged at Warning and is rethrown
        // unchanged.
        var equipmentType = _inner.EquipmentType;
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, equipmentType,
          stopwatch.ElapsedMilliseconds);
        return equipmentType;
      }
      catch (Exception exception)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
        throw;
      }
    }
  }
}
