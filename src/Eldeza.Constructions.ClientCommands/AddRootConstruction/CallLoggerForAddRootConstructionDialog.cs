/*
 * Logging proxy for an IAddRootConstructionDialog. It writes a debug entry with the product id,
 * forwards TryAskForCommand to the wrapped dialog, and logs the returned flag with the elapsed
 * milliseconds. If the call throws, it logs a warning and rethrows.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.Constructions.ClientCommands.AddRootConstruction
{
    [InterceptorProxyClass, DebuggerStepThrough]
    internal sealed class CallLoggerForAddRootConstructionDialog : IAddRootConstructionDialog
    {
        private readonly IAddRootConstructionDialog _dialog;
        private readonly ILogger _logger;

        internal CallLoggerForAddRootConstructionDialog(IAddRootConstructionDialog dialog, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(dialog, nameof(dialog));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _dialog = dialog;
        }

        public bool TryAskForCommand(ProductId productId, [NotNullWhen(true)] out IFallibleRepositoryCommand<ProductInstanceId>? command)
        {
            // The logged name is the wrapped implementation's member, not this proxy's, so the
            // entries read as calls to that type.
            const string methodName = "Eldeza.Constructions.ClientCommands.AddRootConstruction.AddRootConstructionDialog.TryAskForCommand";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId productId = {productId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The out command is passed straight through and is not logged; only the boolean
                // result is.
                var result = _dialog.TryAskForCommand(productId, out command);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // throw; rethrows the same exception with its stack trace, and the elapsed time is
                // not logged on this path.
                throw;
            }
        }
    }
}
