/*
 * Logs calls to an IConcurrentClonedSpaceObjectAdapter, the entry point that routes cloned objects
 * to strategies by data type. Each of its three methods formats its arguments, writes a Debug
 * entry, starts a stopwatch and forwards to the wrapped adapter. It then logs the elapsed
 * milliseconds, or logs a Warning and rethrows. Unlike the strategy wrappers, it has no DataTypeId
 * getter to log. When the wrapped adapter routes to a logging strategy wrapper, one call produces
 * nested entries: the adapter's call entry, then the strategy's pair of entries, then the
 * adapter's return entry.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Logging;
using Eldeza.ServerUtils.CloningPostprocessing;
using Prisarix.Common.ValueObjects.Common;

#pragma warning disable

namespace Eldeza.ServerUtils.CloningAdapters
{
    /// <summary>
    /// Logging decorator for the type-dispatching adapter. Calls pass through unchanged, with a
    /// Debug entry before each call and after it returns, and a warning on exceptions.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentClonedSpaceObjectAdapter : IConcurrentClonedSpaceObjectAdapter
    {
        /// <summary>
        /// The adapter that does the routing. Every call reaches it unchanged, and it is fixed
        /// after construction.
        /// </summary>
        private readonly IConcurrentClonedSpaceObjectAdapter __item0;
        /// <summary>
        /// Shared by all three methods for their Debug and Warning entries.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Both dependencies are required. A null for either throws here rather than on first use.
        /// </summary>
        internal CallLoggerForConcurrentClonedSpaceObjectAdapter(IConcurrentClonedSpaceObjectAdapter __value, ILogger logger)
        {
            // Guards run before any field is assigned, so a constructed wrapper never holds a
            // null.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        
        /// <inheritdoc />
        public void AddClonedObjectToModel(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct, IProductView? destinationView)
        {
            var __methodName = "Eldeza.ServerUtils.CloningAdapters.ConcurrentClonedSpaceObjectAdapter.AddClonedObjectToModel";
            var argumentsBuilder = new StringBuilder();
            
            // The argument text is assembled eagerly on every call, whatever the log level is.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryObject clonedObject = {clonedObject} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Products.IProduct destinationProduct = {destinationProduct} ");
            // A null view renders as empty text in this entry and is still forwarded as null.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Views.IProductView? destinationView = {destinationView} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, argumentsBuilder.ToString());
            // Timing begins only after the call entry, so the argument formatting is not counted.
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // If the wrapped adapter is the one in this document, this call picks the strategy
                // by the cloned object's data type, so the logged time includes that lookup.
                __item0.AddClonedObjectToModel(clonedObject, destinationProduct, destinationView);
                // Elapsed time is only reported for calls that complete. Exceptions skip this
                // line.
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown with its original stack trace preserved.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        /// <inheritdoc />
        public void TransformClonedObject(IRepositoryReadAccess readAccess, ICloneMap cloneMap, ClonePair clonePair, TransformationMatrix transformBy)
        {
            // This call is logged under the adapter's name. Its routing uses the pair's cloned
            // object, which is not listed separately in the entry.
            var __methodName = "Eldeza.ServerUtils.CloningAdapters.ConcurrentClonedSpaceObjectAdapter.TransformClonedObject";
            var argumentsBuilder = new StringBuilder();
            
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap = {cloneMap} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Cloning.ClonePair clonePair = {clonePair} ");
            argumentsBuilder.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy = {transformBy} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, argumentsBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // The read access is forwarded intact, even though the product instance strategy
                // in this document does not use it.
                __item0.TransformClonedObject(readAccess, cloneMap, clonePair, transformBy);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // Exceptions thrown anywhere below, including in the strategy the wrapped adapter
                // picks, are recorded here before propagating.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }

        /// <inheritdoc />
        public void ModifyClonedObject(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct)
        {
            // Same sequence as the add method, with two arguments and no view.
            var __methodName = "Eldeza.ServerUtils.CloningAdapters.ConcurrentClonedSpaceObjectAdapter.ModifyClonedObject";
            var argumentsBuilder = new StringBuilder();
            
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Objects.IReadWriteRepositoryObject clonedObject = {clonedObject} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Products.IProduct destinationProduct = {destinationProduct} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, argumentsBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // The routed strategy decides what modification means. A strategy may do nothing,
                // and the entries are written regardless.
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
    }
}
