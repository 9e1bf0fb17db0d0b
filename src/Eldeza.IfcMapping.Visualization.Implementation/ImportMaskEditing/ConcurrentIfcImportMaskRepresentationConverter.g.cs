using System;
using System.Collections.Generic;
using System.Diagnostics;
using Prisarix.Common.Logging;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentIfcImportMaskRepresentationConverter
        : global::Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing.IConcurrentIfcImportMaskRepresentationConverter
    {
        private readonly global::Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing.IConcurrentIfcImportMaskRepresentationConverter __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentIfcImportMaskRepresentationConverter(
            global::Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing.IConcurrentIfcImportMaskRepresentationConverter __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;

            __item0 = __value;
        }

        public global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing.IIfcImportMaskSubstring> SplitToSubstrings(
            global::Eldeza.IfcMapping.IfcMappingPropertyImportMask mask)
        {
            var methodName = "Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing.ConcurrentIfcImportMaskRepresentationConverter.SplitToSubstrings";

            var arguments = new global::System.Text.StringBuilder();

            arguments.Append($"Eldeza.IfcMapping.IfcMappingPropertyImportMask mask = {mask} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var result = __item0.SplitToSubstrings(mask);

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

        public global::Eldeza.IfcMapping.IfcMappingPropertyImportMask BuildMask(
            global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing.IIfcImportMaskSubstring> substrings,
            global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataProvider.IfcMappingImportMaskDependency> dependencies,
            out bool hasErrors)
        {
            var methodName = "Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing.ConcurrentIfcImportMaskRepresentationConverter.BuildMask";

            var arguments = new global::System.Text.StringBuilder();

            arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing.IIfcImportMaskSubstring> substrings = {substrings} ");
            arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.IfcMappingImportMaskDependency> dependencies = {dependencies} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var result = __item0.BuildMask(substrings, dependencies, out hasErrors);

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
