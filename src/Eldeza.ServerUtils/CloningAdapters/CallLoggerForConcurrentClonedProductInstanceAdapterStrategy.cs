/*
 * Adds call logging around an IConcurrentClonedSpaceObjectAdapterStrategy and names every entry
 * after the product instance strategy. For each of the three cloning methods and the DataTypeId
 * getter, it formats the arguments, writes a Debug entry and times the forwarded call with a
 * Stopwatch. It then writes a second Debug entry, or a Warning followed by a rethrow. Only the
 * wrapped strategy and the logger outlive a call. The builder and stopwatch are created fresh each
 * time, so calls running at once do not interfere through this object.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.EventBroker;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.Notification;
using Prisarix.Common.Logging;
using Eldeza.ServerUtils.CloningPostprocessing;
using Eldeza.ServerUtils.Resources;
using Prisarix.Common.ValueObjects.Common;

#pragma warning disable

namespace Eldeza.ServerUtils.CloningAdapters
{
    /// <summary>
    /// Logging decorator for the product instance strategy. It logs each call with its arguments at
    /// Debug level, forwards the call unchanged, and logs the duration or the exception.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentClonedProductInstanceAdapterStrategy : IConcurrentClonedSpaceObjectAdapterStrategy
    {
        /// <summary>
        /// The wrapped strategy. Each of the four members forwards to it, and it is fixed after
        /// construction.
        /// </summary>
        private readonly IConcurrentClonedSpaceObjectAdapterStrategy __item0;
        /// <summary>
        /// Written to twice per call, whether or not the call succeeds: one Debug entry before,
        /// then a Debug or Warning entry after.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Both the wrapped strategy and the logger are required and checked here.
        /// </summary>
        internal CallLoggerForConcurrentClonedProductInstanceAdapterStrategy(IConcurrentClonedSpaceObjectAdapterStrategy __value, ILogger logger)
        {
            // A null wrapped strategy or logger throws before either field is set, so an instance
            // never holds a null reference.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        
        /// <inheritdoc />
        public void AddClonedObjectToModel(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct, IProductView? destinationView)
        {
            var __methodName = "Eldeza.ServerUtils.CloningAdapters.ConcurrentClonedProductInstanceAdapterStrategy.AddClonedObjectToModel";
            var argumentsBuilder = new StringBuilder();
            
            // Each argument is rendered with its declared type and ToString. The string is built
            // even when Debug output is disabled.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryObject clonedObject = {clonedObject} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Products.IProduct destinationProduct = {destinationProduct} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Views.IProductView? destinationView = {destinationView} ");
            // This entry is logged before timing begins, so its cost is excluded from the reported
            // duration.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, argumentsBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // The view may be null here, and it is passed along as null. The wrapper adds no
                // check of its own.
                __item0.AddClonedObjectToModel(clonedObject, destinationProduct, destinationView);
                // The duration is logged only when the inner call returns normally.
                __stopwatch.Stop();
                // Durations are whole milliseconds, so 2.9 ms of work appears as 2.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // Failures are logged as warnings and then rethrown with the original stack trace,
                // so callers see the same exception as without the wrapper.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        /// <inheritdoc />
        public void TransformClonedObject(IRepositoryReadAccess readAccess, ICloneMap cloneMap, ClonePair clonePair, TransformationMatrix transformBy)
        {
            // The logged name is fixed to the product instance strategy, even if a different
            // strategy is wrapped.
            var __methodName = "Eldeza.ServerUtils.CloningAdapters.ConcurrentClonedProductInstanceAdapterStrategy.TransformClonedObject";
            var argumentsBuilder = new StringBuilder();
            
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap = {cloneMap} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Cloning.ClonePair clonePair = {clonePair} ");
            argumentsBuilder.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy = {transformBy} ");
            // With four arguments the text grows long, since ClonePair and the matrix contribute
            // whatever their ToString returns.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, argumentsBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // When the wrapped object is the product instance strategy in this document, this
                // call may change the clone's placement or publish a warning notification. Both
                // happen before the return entry below is written.
                __item0.TransformClonedObject(readAccess, cloneMap, clonePair, transformBy);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // This behaves the same as the add call: the exception is logged as a warning and
                // rethrown unchanged.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        /// <inheritdoc />
        public void ModifyClonedObject(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct)
        {
            // Same sequence as the add method, with no view argument.
            var __methodName = "Eldeza.ServerUtils.CloningAdapters.ConcurrentClonedProductInstanceAdapterStrategy.ModifyClonedObject";
            var argumentsBuilder = new StringBuilder();
            
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryObject clonedObject = {clonedObject} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Products.IProduct destinationProduct = {destinationProduct} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, argumentsBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // When the product instance strategy in this document is wrapped, this call does
                // nothing, yet both Debug entries are still written.
                __item0.ModifyClonedObject(clonedObject, destinationProduct);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        /// <inheritdoc />
        public DataTypeId DataTypeId
        {
            // Each read of the id is logged together with its value.
            get
            {
                // The accessor is logged under its get_ method name so that it lines up with the
                // method entries.
                var __methodName = "Eldeza.ServerUtils.CloningAdapters.ConcurrentClonedProductInstanceAdapterStrategy.get_DataTypeId";
                var argumentsBuilder = new StringBuilder();
                
                // A getter has no parameters, so the Arguments slot is filled from an empty
                // builder.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // The id is captured once so that the logged value and the returned value
                    // cannot differ.
                    var __result = __item0.DataTypeId;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception ex)
                {
                    // A throwing getter is logged and rethrown the same way as the methods.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                    throw;
                }
            }
        }
    }
}
