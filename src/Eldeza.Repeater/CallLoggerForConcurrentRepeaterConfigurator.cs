/*
 * Wraps another IConcurrentRepeaterConfigurator and passes SetupRepeaterTransformation through to
 * it unchanged. Before the call it writes a debug entry with the rendered arguments. After a
 * normal return it writes a debug entry with the elapsed milliseconds, and when the call throws it
 * writes a warning with the exception. The wrapped instance and the logger are set once in the
 * constructor, and both must be non-null.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Repeater;

/// <summary>
/// DebuggerStepThrough tells the debugger not to stop inside this wrapper, so stepping from a
/// caller moves on into the wrapped implementation.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentRepeaterConfigurator : IConcurrentRepeaterConfigurator
{
  private readonly IConcurrentRepeaterConfigurator _decorated;
  private readonly ILogger _logger;

  internal CallLoggerForConcurrentRepeaterConfigurator(IConcurrentRepeaterConfigurator __value, ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
    Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

    _logger = logger;
    _decorated = __value;
  }

  public void SetupRepeaterTransformation(IFamilyComposition repeatingProduct, TransformationMatrix productTransformation, IAxis productAxis, IProductInstance repeaterInstance)
  {
    // The logged name is this fixed string; it does not come from the runtime type of the wrapped
    // instance.
    var methodName = "Eldeza.Repeater.ConcurrentRepeaterConfigurator.SetupRepeaterTransformation";
    // Each argument is written as its declared type, name and interpolated value, followed by a
    // space; a null argument interpolates as empty, so building the entry does not throw on nulls.
    var arguments = new StringBuilder();
    arguments.Append($"Eldeza.ModelsRepository.Products.IFamilyComposition repeatingProduct = {repeatingProduct} ");
    arguments.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix productTransformation = {productTransformation} ");
    arguments.Append($"Eldeza.ModelsRepository.BasicData.IAxis productAxis = {productAxis} ");
    arguments.Append($"Eldeza.ModelsRepository.Products.IProductInstance repeaterInstance = {repeaterInstance} ");
    _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

    // Timing starts after the entry is logged, so the time spent formatting arguments is not
    // counted.
    var stopwatch = Stopwatch.StartNew();
    try
    {
      _decorated.SetupRepeaterTransformation(repeatingProduct, productTransformation, productAxis, repeaterInstance);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
    }
    catch (Exception exception)
    {
      // The exception is logged with the @ destructuring marker and rethrown with throw; so
      // callers get the original stack trace; no elapsed time is logged on this path.
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }
}
