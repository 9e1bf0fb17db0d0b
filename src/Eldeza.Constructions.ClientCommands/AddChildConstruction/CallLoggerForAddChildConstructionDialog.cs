/*
 * Wraps an IAddChildConstructionDialog and logs each TryAskForCommand call around the wrapped
 * call. Before the call it writes a Debug entry with the productId. After the call it writes a
 * Debug entry with the boolean result and the elapsed milliseconds. If the call throws, it writes
 * a Warning with the exception and rethrows it. The out command comes straight from the wrapped
 * dialog and is not written to the log.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Guard;
using Prisarix.Common.Logging;
namespace Eldeza.Constructions.ClientCommands.AddChildConstruction
{
   /// <summary>
   /// DebuggerStepThrough makes the debugger step over these wrapper members instead of stopping
   /// inside them.
   /// </summary>
   [System.Diagnostics.DebuggerStepThrough, InterceptorProxyClass]
   internal sealed class CallLoggerForAddChildConstructionDialog : IAddChildConstructionDialog
   {
      private readonly Eldeza.Constructions.ClientCommands.AddChildConstruction.IAddChildConstructionDialog __item0;
      private readonly global::Prisarix.Common.Logging.ILogger _logger;
      /// <summary>
      /// Both dependencies are null-checked before being stored, because every call uses both of
      /// them.
      /// </summary>
      internal CallLoggerForAddChildConstructionDialog(IAddChildConstructionDialog __value, global::Prisarix.Common.Logging.ILogger logger)
      {
         global::Guard.ThrowIf.Argument.IsNull(__value, "__value");
         global::Guard.ThrowIf.Argument.IsNull(logger, "logger");
         _logger = logger;
         __item0 = __value;
      }
      public bool TryAskForCommand(global::Eldeza.ModelsRepository.DataProvider.ProductId productId, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out global::Eldeza.RepositoryCommands.Base.IFallibleRepositoryCommand<global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId> command)
      {
         const string MethodName = "Eldeza.Constructions.ClientCommands.AddChildConstruction.AddChildConstructionDialog.TryAskForCommand";
         var args = new global::System.Text.StringBuilder();
         args.Append($"Eldeza.ModelsRepository.DataProvider.ProductId productId = {productId} ");
         _logger.Debug("{MethodName} is called {Arguments}", MethodName, args.ToString());
         var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
         try
         {
            // The wrapped dialog assigns the out command directly, so its NotNullWhen(true)
            // contract reaches the caller unchanged.
            var __gen_result = __item0.TryAskForCommand(productId, out command);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __gen_result, stopWatch.ElapsedMilliseconds);
            return __gen_result;
         }
         catch (global::System.Exception __gen_ex)
         {
            // A bare throw rethrows the original exception with its stack trace. The stopwatch is
            // not read on this path, so failures log no elapsed time.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, __gen_ex);
            throw;
         }
      }
   }
}
