/*
 * Logging proxy for repository state that exposes both the public IRepositoryState and the
 * internal IRepositoryStateInternal over a single inner object. Read calls go through the public
 * view, while GetModifiableModel and CreateModel go through the internal view. Each call is logged
 * at debug level on entry with its arguments and on exit with its result and elapsed milliseconds.
 * If the inner call throws, a warning is logged and the same exception is rethrown. Beyond the two
 * views and the logger it keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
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
    internal sealed class CallLoggerForRepositoryState : IRepositoryState, IRepositoryStateInternal
    {
        private readonly IRepositoryState _repositoryState;
        private readonly IRepositoryStateInternal _repositoryStateInternal;
        private readonly ILogger _logger;

        /// <summary>
        /// The inner object is typed as object because it has to implement both interfaces. A null
        /// inner is rejected first, and an inner that lacks either interface makes a cast throw
        /// InvalidCastException.
        /// </summary>
        internal CallLoggerForRepositoryState(object inner, ILogger logger)
        {
            ThrowIf.Argument.IsNull(inner, nameof(inner));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            // Both fields refer to the same instance, so changes made through the internal view
            // are seen by the public reads.
            _repositoryState = (IRepositoryState)inner;
            _repositoryStateInternal = (IRepositoryStateInternal)inner;
        }

        public IEnumerable<RepositoryObjectId> GetModelRootsIds()
        {
            var methodName = "Eldeza.Collaboration.Core.State.RepositoryState.GetModelRootsIds";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Over RepositoryState this is a deferred query. The log records the sequence
                // object rather than its items, and the time covers only building the query, not
                // enumerating it.
                var result = _repositoryState.GetModelRootsIds();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                // Enumeration happens later at the caller, outside this try block, so errors
                // raised during enumeration are not logged here.
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public IModelState GetModel(ModelId modelId)
        {
            var methodName = "Eldeza.Collaboration.Core.State.RepositoryState.GetModel";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId modelId = {modelId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Over RepositoryState an unknown model id throws KeyNotFoundException, which is
                // logged as a warning and rethrown.
                var result = _repositoryState.GetModel(modelId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public bool TryGetModel(ModelId modelId, [MaybeNullWhen(false)] out IModelState modelState)
        {
            var methodName = "Eldeza.Collaboration.Core.State.RepositoryState.TryGetModel";
            var arguments = new StringBuilder();
            // Only the model id is logged on entry, because the out parameter has no value yet.
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId modelId = {modelId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The out value comes straight from the inner state and is null when the result is
                // false. Only the boolean is logged.
                var result = _repositoryState.TryGetModel(modelId, out modelState);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original exception for the caller of TryGetModel.
                throw;
            }
        }

        public IModelStateInternal GetModifiableModel(ModelId modelId)
        {
            var methodName = "Eldeza.Collaboration.Core.State.RepositoryState.GetModifiableModel";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId modelId = {modelId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Over RepositoryState this returns the same stored instance that GetModel
                // returns, typed for modification.
                var result = _repositoryStateInternal.GetModifiableModel(modelId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // An unknown model id is logged as a warning here before the KeyNotFoundException
                // continues to the operation applying changes.
                throw;
            }
        }

        public StateChangeRevert CreateModel(ModelId modelId)
        {
            var methodName = "Eldeza.Collaboration.Core.State.RepositoryState.CreateModel";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId modelId = {modelId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Over RepositoryState a duplicate model id makes the dictionary add throw
                // ArgumentException, which is logged and rethrown. On success the returned revert
                // removes the model again.
                var result = _repositoryStateInternal.CreateModel(modelId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original exception, so callers see exactly what the inner
                // state threw.
                throw;
            }
        }
    }
}
