using Eldeza.IfcMapping;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders
{
    /// <summary>
    /// Provides logging calls built-in family and instance builders providers.
    /// Applied by source code generator.
    /// </summary>
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    // warning VSTHRD200: The symbol name should end with 'Async'.
    // because it is a decorator of the interface containing asynchronous methods
    // and the attribute for asynchronous method name generator is copied
    // before the code generation
    #pragma warning disable VSTHRD200

    // warning SA1649: File name should match first type name.
    // because the file content can contains many partial classes
    #pragma warning disable SA1649
    internal sealed class CallLoggerForFamilyBuildingProvider : IFamilyBuildingProvider
    {
        /// <summary>
        /// Every call is forwarded to this inner provider; the wrapper only adds debug timing and
        /// warning logs around it and never changes arguments or results.
        /// </summary>
        private readonly IFamilyBuildingProvider __item0;

        private readonly ILogger _logger;
        /// <summary>
        /// Both arguments are required; a null inner provider or logger throws here rather than on
        /// the first forwarded call.
        /// </summary>
        internal CallLoggerForFamilyBuildingProvider(IFamilyBuildingProvider __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = __value;
        }

        public bool TryPrepareInstanceForExport(IReadOnlyProductInstance currentInstance, IErrorsCollector errorsCollector, [MaybeNullWhen(false)] out IfcInstanceBuildingContext instanceBuildingContext)
        {
            const string __interceptorMethodName = "Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.FamilyBuildingProvider.TryPrepareInstanceForExport";
            // Arguments are rendered through their ToString for the debug line, so logging cost
            // grows with how much those overrides print.
            var __interceptorMethodArguments = new StringBuilder();
            __interceptorMethodArguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance currentInstance = {currentInstance} "); __interceptorMethodArguments.Append($"Eldeza.Utils.IErrorsCollector errorsCollector = {errorsCollector} ");
            // The method name is the implementation's name, not this proxy's, so log lines match
            // the class that does the work.
            _logger.Debug("{MethodName} is called {Arguments}", __interceptorMethodName, __interceptorMethodArguments.ToString());
            var __interceptorStopwatch = Stopwatch.StartNew();
            try
            {
                // The out value is passed straight through, so callers see exactly what the inner
                // provider produced, including null when it returns false.
                var __interceptorMethodResult = __item0.TryPrepareInstanceForExport(currentInstance, errorsCollector, out instanceBuildingContext);
                // The stopwatch is stopped before logging so the elapsed time covers only the
                // inner call.
                __interceptorStopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __interceptorMethodName, __interceptorMethodResult, __interceptorStopwatch.ElapsedMilliseconds);
                return __interceptorMethodResult;
            }
            #pragma warning disable CA1031 // Do not catch general exception types
            catch (Exception __interceptorEx)
            {
                // The exception is logged as a warning and then rethrown unchanged, keeping its
                // original stack trace; the proxy never swallows failures.
                _logger.Warning("{MethodName} throws {@Exception}", __interceptorMethodName, __interceptorEx);

                // The throw keyword must be here to ensure that the interceptor
                // breaks the control flow. Otherwise, the compiler may complain
                // that the method doesn't return value in some code paths.
                throw;
            }
            #pragma warning restore CA1031 // Do not catch general exception types
        }
    }
    #pragma warning restore SA1649
    #pragma warning restore VSTHRD200

    /// <summary>
    /// Provides logging calls built-in instance class translation rule matcher.
    /// Applied by source code generator.
    /// </summary>
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    // warning VSTHRD200: The symbol name should end with 'Async'.
    // because it is a decorator of the interface containing asynchronous methods
    // and the attribute for asynchronous method name generator is copied
    // before the code generation
    #pragma warning disable VSTHRD200

    // warning SA1649: File name should match first type name.
    // because the file content can contains many partial classes
    #pragma warning disable SA1649
    internal sealed class CallLoggerForInstanceClassTranslationRuleMatcher : IInstanceClassTranslationRuleMatcher
    {
        /// <summary>
        /// Same decorator pattern as the family provider proxy: the matcher is forwarded to
        /// unchanged and only wrapped with logging.
        /// </summary>
        private readonly IInstanceClassTranslationRuleMatcher __item0;

        private readonly ILogger _logger;
        /// <summary>
        /// Both arguments are required; a null matcher or logger throws at construction.
        /// </summary>
        internal CallLoggerForInstanceClassTranslationRuleMatcher(IInstanceClassTranslationRuleMatcher __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = __value;
        }

        public ClassTranslationRulesMatchingInstance GetMatchingRules(IIfcMappingProfile mappingProfile, IReadOnlyProductInstance instance)
        {
            const string __interceptorMethodName = "Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.InstanceClassTranslationRuleMatcher.GetMatchingRules";
            var __interceptorMethodArguments = new StringBuilder();
            __interceptorMethodArguments.Append($"Eldeza.IfcMapping.IIfcMappingProfile mappingProfile = {mappingProfile} "); __interceptorMethodArguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance instance = {instance} ");
            _logger.Debug("{MethodName} is called {Arguments}", __interceptorMethodName, __interceptorMethodArguments.ToString());
            var __interceptorStopwatch = Stopwatch.StartNew();
            try
            {
                // The result object is logged via its ToString on the debug line and returned
                // unchanged.
                var __interceptorMethodResult = __item0.GetMatchingRules(mappingProfile, instance);
                __interceptorStopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __interceptorMethodName, __interceptorMethodResult, __interceptorStopwatch.ElapsedMilliseconds);
                return __interceptorMethodResult;
            }
            #pragma warning disable CA1031 // Do not catch general exception types
            catch (Exception __interceptorEx)
            {
                // Failures are logged and rethrown as they are, so callers handle the same
                // exceptions as with the bare matcher.
                _logger.Warning("{MethodName} throws {@Exception}", __interceptorMethodName, __interceptorEx);

                // The throw keyword must be here to ensure that the interceptor
                // breaks the control flow. Otherwise, the compiler may complain
                // that the method doesn't return value in some code paths.
                throw;
            }
            #pragma warning restore CA1031 // Do not catch general exception types
        }

        public bool HasMatchedDescendants(IIfcMappingProfile mappingProfile, IReadOnlyProductInstance instance)
        {
            const string __interceptorMethodName = "Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.InstanceClassTranslationRuleMatcher.HasMatchedDescendants";
            var __interceptorMethodArguments = new StringBuilder();
            __interceptorMethodArguments.Append($"Eldeza.IfcMapping.IIfcMappingProfile mappingProfile = {mappingProfile} "); __interceptorMethodArguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance instance = {instance} ");
            _logger.Debug("{MethodName} is called {Arguments}", __interceptorMethodName, __interceptorMethodArguments.ToString());
            var __interceptorStopwatch = Stopwatch.StartNew();
            try
            {
                // The boolean result is logged and returned unchanged.
                var __interceptorMethodResult = __item0.HasMatchedDescendants(mappingProfile, instance);
                __interceptorStopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __interceptorMethodName, __interceptorMethodResult, __interceptorStopwatch.ElapsedMilliseconds);
                return __interceptorMethodResult;
            }
            #pragma warning disable CA1031 // Do not catch general exception types
            catch (Exception __interceptorEx)
            {
                // Logged and rethrown unchanged, as in GetMatchingRules.
                _logger.Warning("{MethodName} throws {@Exception}", __interceptorMethodName, __interceptorEx);

                // The throw keyword must be here to ensure that the interceptor
                // breaks the control flow. Otherwise, the compiler may complain
                // that the method doesn't return value in some code paths.
                throw;
            }
            #pragma warning restore CA1031 // Do not catch general exception types
        }
    }
    #pragma warning restore SA1649
    #pragma warning restore VSTHRD200
}
