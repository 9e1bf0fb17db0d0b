/*
 * Logging proxy for a jig-factory creator. Each Create call is passed straight to the wrapped
 * creator, with a debug entry before it and another giving the elapsed milliseconds after it. If
 * the call throws, a warning entry is written and the exception is rethrown.
 */
using System;
using Prisarix.Common.Logging;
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
   internal sealed class CallLoggerForJigFactoryCreator : IJigFactoryCreator
   {
      private readonly IJigFactoryCreator __item0;
      private readonly ILogger _logger;
      internal CallLoggerForJigFactoryCreator(IJigFactoryCreator __value, ILogger logger)
      {
         // Both the wrapped creator and the logger are required; a null for either throws during
         // construction.
         Guard.ThrowIf.Argument.IsNull(__value);
         Guard.ThrowIf.Argument.IsNull(logger);
         _logger = logger;
         __item0 = (__value);
      }
      public Eldeza.CadPlatform.Jiging.JigFactory Create(Prisarix.CadInterop.Jiging.JigFactory innerJigFactory)
      {
         const string methodName = "Eldeza.CadPlatform.Implementation.Jiging.JigFactoryCreator.Create";
         StringBuilder builder = new StringBuilder();
         // The log shows fixed text instead of the inner factory's value, so nothing is read from
         // the factory to build the message.
         builder.Append("Prisarix.CadInterop.Jiging.JigFactory innerJigFactory = RefLike type without ToString() method ");
         _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
         var stopwatch = Stopwatch.StartNew();
         try
         {
            var result = (__item0.Create(innerJigFactory));
            stopwatch.Stop();
            // The returned factory is likewise logged as fixed text, while the real result is
            // returned to the caller unchanged.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, "RefLike type without ToString() method", stopwatch.ElapsedMilliseconds);
            return result;
         }
         catch (Exception e)
         {
            // The exception is logged as a structured object and then rethrown, so callers see the
            // same failure as without the proxy.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            throw;
         }
      }
   }
}
