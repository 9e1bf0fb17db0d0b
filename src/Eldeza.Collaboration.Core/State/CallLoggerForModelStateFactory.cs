/*
 * Logging proxy around IModelStateFactory. It logs each Create call at debug level with the model
 * id, then logs the created state and the elapsed milliseconds. If the inner factory throws, it
 * logs a warning and rethrows the same exception.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
#nullable enable
namespace Eldeza.Collaboration.Core.State
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForModelStateFactory : IModelStateFactory
    {
        private readonly IModelStateFactory _inner;
        private readonly ILogger _logger;

        internal CallLoggerForModelStateFactory(IModelStateFactory inner, ILogger logger)
        {
            ThrowIf.Argument.IsNull(inner, nameof(inner));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _inner = inner;
        }

        public ModelState Create(ModelId modelId)
        {
            // The logged name is that of the wrapped ModelStateFactory.
            var methodName = "Eldeza.Collaboration.Core.State.ModelStateFactory.Create";
            var arguments = new StringBuilder();
            // The argument text shows the parameter's type, its name and the model id's string
            // form.
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId modelId = {modelId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _inner.Create(modelId);
                // The stopwatch stops before the exit log, so the elapsed time does not include
                // logging.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw passes on the factory's exception with its stack trace intact.
                throw;
            }
        }
    }
}
