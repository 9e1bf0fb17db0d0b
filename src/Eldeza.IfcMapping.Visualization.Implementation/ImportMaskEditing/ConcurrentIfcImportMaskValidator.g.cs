using System;
using System.Diagnostics;
using Prisarix.Common.Logging;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentIfcImportMaskValidator
        : global::Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing.IConcurrentIfcImportMaskValidator
    {
        private readonly global::Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing.IConcurrentIfcImportMaskValidator __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentIfcImportMaskValidator(
            global::Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing.IConcurrentIfcImportMaskValidator __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;

            __item0 = __value;
        }

        public bool TryGetError(
            global::Eldeza.IfcMapping.IfcMappingPropertyImportMask mask,
            global::Eldeza.ModelsRepository.DataProvider.ITypeDefinition resultType,
            out string error)
        {
            var methodName = "Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing.ConcurrentIfcImportMaskValidator.TryGetError";

            var arguments = new global::System.Text.StringBuilder();

            arguments.Append($"Eldeza.IfcMapping.IfcMappingPropertyImportMask mask = {mask} ");
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ITypeDefinition resultType = {resultType} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var result = __item0.TryGetError(mask, resultType, out error);

                stopWatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);

                return result;
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }
        }
    }
}
