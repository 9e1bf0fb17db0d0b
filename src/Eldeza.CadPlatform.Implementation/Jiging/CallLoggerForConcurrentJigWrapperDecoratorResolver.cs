/*
 * Wraps a disposable object so that its Dispose call is logged. A debug entry is written before
 * the call, and another with the elapsed milliseconds after it returns. If the call throws, a
 * warning with the exception is written and the exception is rethrown unchanged.
 */
using System;
using Prisarix.Common.Logging;
using System.Text;
using System.Diagnostics;
using Eldeza.Interceptors;
using System.Runtime.CompilerServices;

#pragma warning disable //
namespace Eldeza.CadPlatform.Implementation.Jiging
{
   [DebuggerStepThrough]
   [InterceptorProxyClass]
   internal sealed class CallLoggerForConcurrentJigWrapperDecoratorResolver : IDisposable
   {
      private readonly IDisposable __item0;
      private readonly ILogger _logger;
      internal CallLoggerForConcurrentJigWrapperDecoratorResolver(IDisposable __value, ILogger logger)
      {
         Guard.ThrowIf.Argument.IsNull(__value);
         Guard.ThrowIf.Argument.IsNull(logger);
         _logger = logger;
         __item0 = (__value);
      }
      public void Dispose()
      {
         const string methodName = "Eldeza.CadPlatform.Implementation.Jiging.ConcurrentJigWrapperDecoratorResolver.Dispose";
         StringBuilder builder = new StringBuilder();
         // The arguments text is empty because Dispose takes no arguments.
         _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
         var stopwatch = Stopwatch.StartNew();
         try
         {
            __item0.Dispose();
            stopwatch.Stop();
            // Elapsed time is logged only on success; on failure no duration is written.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
         }
         catch (Exception e)
         {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
            // A bare throw keeps the original exception and its stack trace.
            throw;
         }
      }
   }
}
