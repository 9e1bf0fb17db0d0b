/*
 * Wraps an IConcurrentClonedSpaceObjectAdapterStrategy so that its three cloning methods and its
 * DataTypeId getter are timed and logged under names of the predefined family strategy, whatever
 * concrete object is wrapped. Each member follows one sequence: format the arguments, write the
 * call entry, start a stopwatch and forward to the wrapped instance. It then stops the stopwatch
 * and logs the return, or logs a warning and rethrows. Apart from the two references fixed in the
 * constructor, all state is local to a call, so the wrapper keeps nothing between calls. Its
 * behaviour under concurrent use depends on the wrapped strategy and the logger.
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
    /// Logging decorator. Every member logs its call at Debug level, forwards the call to the
    /// wrapped strategy unchanged, and logs the result and elapsed time.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentClonedPredefinedFamilyAdapterStrategy : IConcurrentClonedSpaceObjectAdapterStrategy
    {
        /// <summary>
        /// Receives every forwarded call with the caller's arguments as given. It is set once and
        /// never replaced.
        /// </summary>
        private readonly IConcurrentClonedSpaceObjectAdapterStrategy __item0;
        /// <summary>
        /// Destination of the Debug entries for calls and returns, and of the Warning entry for
        /// each exception.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The wrapped strategy and logger are required. Either being null throws here rather than
        /// on first use.
        /// </summary>
        internal CallLoggerForConcurrentClonedPredefinedFamilyAdapterStrategy(IConcurrentClonedSpaceObjectAdapterStrategy __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        
        /// <inheritdoc />
        public void AddClonedObjectToModel(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct, IProductView? destinationView)
        {
            // The logged name is a fixed string, so renaming the wrapped class does not change
            // these log entries.
            var __methodName = "Eldeza.ServerUtils.CloningAdapters.ConcurrentClonedPredefinedFamilyAdapterStrategy.AddClonedObjectToModel";
            // A new builder on each call means concurrent calls never share a text buffer.
            var argumentsBuilder = new StringBuilder();
            
            // Arguments are formatted with ToString on every call, even when Debug logging is off.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryObject clonedObject = {clonedObject} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Products.IProduct destinationProduct = {destinationProduct} ");
            // A null view interpolates as nothing, so the text then reads 'destinationView = '
            // followed only by the trailing space.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Views.IProductView? destinationView = {destinationView} ");
            // The named placeholders take the method name and the argument text, in that order.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, argumentsBuilder.ToString());
            // The stopwatch starts after the call entry is written, so the measured time covers
            // the forwarded call and not the argument formatting or that entry.
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                __item0.AddClonedObjectToModel(clonedObject, destinationProduct, destinationView);
                // The stopwatch is only read on success. A throwing call logs no duration.
                __stopwatch.Stop();
                // ElapsedMilliseconds drops the fraction, so a call taking 0.7 ms is logged as 0
                // ms.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the original exception with its stack trace after
                // logging it as a warning.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        /// <inheritdoc />
        public void TransformClonedObject(IRepositoryReadAccess readAccess, ICloneMap cloneMap, ClonePair clonePair, TransformationMatrix transformBy)
        {
            // Same sequence as the add method, with four arguments instead of three.
            var __methodName = "Eldeza.ServerUtils.CloningAdapters.ConcurrentClonedPredefinedFamilyAdapterStrategy.TransformClonedObject";
            var argumentsBuilder = new StringBuilder();
            
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap = {cloneMap} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Cloning.ClonePair clonePair = {clonePair} ");
            argumentsBuilder.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy = {transformBy} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, argumentsBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // The read access, clone map, pair and matrix go to the wrapped strategy as the
                // caller supplied them. Nothing is checked or altered here.
                __item0.TransformClonedObject(readAccess, cloneMap, clonePair, transformBy);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // Every exception derived from Exception lands here and is recorded at Warning
                // level before it propagates.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        /// <inheritdoc />
        public void ModifyClonedObject(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct)
        {
            // Only two arguments are logged here because this call takes no view.
            var __methodName = "Eldeza.ServerUtils.CloningAdapters.ConcurrentClonedPredefinedFamilyAdapterStrategy.ModifyClonedObject";
            var argumentsBuilder = new StringBuilder();
            
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryObject clonedObject = {clonedObject} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Products.IProduct destinationProduct = {destinationProduct} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, argumentsBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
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
            // Even this property read is logged and timed, so the strategy map built from it
            // produces log entries.
            get
            {
                // The get_ prefix is the name .NET gives the property's accessor method, so the
                // entry reads like the other method entries.
                var __methodName = "Eldeza.ServerUtils.CloningAdapters.ConcurrentClonedPredefinedFamilyAdapterStrategy.get_DataTypeId";
                var argumentsBuilder = new StringBuilder();
                
                // A property read has no arguments, so the builder stays empty and the Arguments
                // slot carries nothing.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, argumentsBuilder.ToString());
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // The value is read once into a local so that the value logged is the same one
                    // returned.
                    var __result = __item0.DataTypeId;
                    __stopwatch.Stop();
                    // Unlike the void methods, the success entry includes the returned id
                    // alongside the duration.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                    throw;
                }
            }
        }
    }
}
