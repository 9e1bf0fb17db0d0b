/*
 * Logging proxy around a jig wrapper. Wrap forwards the jig to the inner wrapper with the same
 * type argument and returns its result unchanged. It logs the call with the jig's string form,
 * then the returned jig and the elapsed milliseconds, or writes a warning when the inner call
 * throws.
 */
using System;
using Prisarix.Common.Logging;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Jiging;
using System.Text;
using System.Diagnostics;
using Eldeza.Interceptors;
using System.Runtime.CompilerServices;
using Eldeza.CadPlatform.Jiging;

#pragma warning disable //
namespace Eldeza.CadPlatform.Implementation.Jiging
{
   [DebuggerStepThrough]
   [InterceptorProxyClass]
   internal sealed class CallLoggerForJigWrapper : IJigWrapper
   {
      private readonly IJigWrapper __item0;
      private readonly ILogger _logger;
      internal CallLoggerForJigWrapper(IJigWrapper __value, ILogger logger)
      {
         Guard.ThrowIf.Argument.IsNull(__value);
         Guard.ThrowIf.Argument.IsNull(logger);
         _logger = logger;
         __item0 = (__value);
      }
      public Eldeza.CadPlatform.Jiging.IJig<T> Wrap<T>(Prisarix.CadInterop.Jiging.IJig<T> jig)
         where T : class, ICadDbEntity
      {
         const string methodName = "Eldeza.CadPlatform.Implementation.Jiging.JigWrapper.Wrap";
         StringBuilder builder = new StringBuilder();
         // The jig is formatted by interpolation, so its ToString runs on every call even when
         // debug logging is off. A null jig prints as empty text and is still forwarded.
         builder.Append($"Prisarix.CadInterop.Jiging.IJig<T> jig = {jig} ");
         _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
         var stopwatch = Stopwatch.StartNew();
         try
         {
            var result = (__item0.Wrap<T>(jig));
            stopwatch.Stop();
            // The result object is passed to the logger as a structured value; how it is rendered
            // is left to the logger.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
         }
         catch (Exception e)
         {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            // The exception is rethrown after logging, so the proxy never swallows a failure of
            // the inner wrapper.
            throw;
         }
      }
   }
}
