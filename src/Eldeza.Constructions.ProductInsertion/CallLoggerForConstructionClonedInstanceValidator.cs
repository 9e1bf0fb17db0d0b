/*
 * Wraps an IClonedProductInstanceValidator so that each CanClone call is logged while the decision
 * is left to the wrapped validator. The constructor rejects a null validator or a null logger
 * before storing either one. CanClone formats its four input arguments and logs them at debug
 * level. It then times the inner call with a Stopwatch and logs the result with the elapsed
 * milliseconds. If the inner call throws, the exception is logged as a warning and rethrown
 * unchanged.
 */
#pragma warning disable
namespace Eldeza.Constructions.ProductInsertion
{
    using Eldeza.Constructions;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.Connection;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.Products;
    using Eldeza.ServerUtils.CloningAdapters;
    using Eldeza.ServerUtils.CloningPreprocessing;
    using Microsoft.CodeAnalysis;
    using Prisarix.Common.Logging;
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;

    [DebuggerStepThrough()]
    [InterceptorProxyClass()]
    sealed internal class CallLoggerForConstructionClonedInstanceValidator : IClonedProductInstanceValidator
    {
        /// <summary>
        /// Inner validator that does the actual check; every CanClone call is forwarded to it with
        /// the same arguments.
        /// </summary>
        private readonly IClonedProductInstanceValidator __item0;

        private readonly Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConstructionClonedInstanceValidator(IClonedProductInstanceValidator __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Both guards run before any field is assigned, so a null argument throws and no
            // partly built wrapper can exist.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<IClonedProductInstanceValidator>(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<Prisarix.Common.Logging.ILogger>(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public bool CanClone(IReadOnlyProductInstance cloneSource, InsertionDetails details, IRepositoryReadAccess readAccess, ICloneCandidates cloneCandidates, [MaybeNullWhen(true)] out string errorDescription)
        {
            // Fixed text used in every log entry of this method; it is not read from the runtime
            // type of the inner validator.
            string __methodName = "Eldeza.Constructions.ProductInsertion.ConstructionClonedInstanceValidator.CanClone";
            var __parametersSb = new StringBuilder();
            // Each argument is interpolated through its ToString result and followed by a space;
            // the out parameter is not part of the entry log.
            __parametersSb.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance cloneSource = {cloneSource} ");
            __parametersSb.Append($"Eldeza.ModelsRepository.DataProvider.InsertionDetails details = {details} ");
            __parametersSb.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            __parametersSb.Append($"Eldeza.ServerUtils.CloningPreprocessing.ICloneCandidates cloneCandidates = {cloneCandidates} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __parametersSb.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                // errorDescription is passed straight through as the out argument, so the caller
                // receives exactly what the inner validator wrote.
                var __returnValue = this.__item0.CanClone(cloneSource, details, readAccess, cloneCandidates, out errorDescription);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __exception)
            {
                // The bare throw keeps the original exception and stack trace, so callers see the
                // same failure as without the wrapper; no elapsed time is logged on this path.
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
