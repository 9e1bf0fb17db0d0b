/*
 * Logging proxy for the decorator that adds projection correction to a jig wrapper. Decorate hands
 * the given wrapper to the inner decorator and returns whatever that decorator builds. It writes
 * debug entries for the call and its duration, and on an exception it writes a warning entry and
 * then rethrows.
 */
using System;
using Prisarix.Common.Logging;
using System.Text;
using System.Diagnostics;
using Eldeza.Interceptors;
using System.Runtime.CompilerServices;
using Eldeza.Container;
using Eldeza.CadPlatform.Jiging;

#pragma warning disable //
namespace Eldeza.CadPlatform.Implementation.Jiging
{
   [DebuggerStepThrough]
   [InterceptorProxyClass]
   internal sealed class CallLoggerForJigWrapperProjectionCorrectionDecorator : IDecorator<IJigWrapper>
   {
      private readonly IDecorator<IJigWrapper> __item0;
      private readonly ILogger _logger;
      internal CallLoggerForJigWrapperProjectionCorrectionDecorator(IDecorator<IJigWrapper> __value, ILogger logger)
      {
         Guard.ThrowIf.Argument.IsNull(__value);
         Guard.ThrowIf.Argument.IsNull(logger);
         _logger = logger;
         __item0 = (__value);
      }
      public Eldeza.CadPlatform.Jiging.IJigWrapper Decorate(Eldeza.CadPlatform.Jiging.IJigWrapper @object)
      {
         const string methodName = "Eldeza.CadPlatform.Implementation.Jiging.JigWrapperProjectionCorrectionDecorator.Decorate";
         StringBuilder builder = new StringBuilder();
         // @object is a C# keyword escaped for use as a parameter name; in the log text it appears
         // under the label object.
         builder.Append($"Eldeza.CadPlatform.Jiging.IJigWrapper object = {@object} ");
         _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
         var stopwatch = Stopwatch.StartNew();
         try
         {
            // The proxy adds no behaviour of its own; the decorated wrapper comes only from the
            // inner decorator.
            var result = (__item0.Decorate(@object));
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
         }
         catch (Exception e)
         {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            throw;
         }
      }
   }
}
