/*
 * Logs and forwards every member of a table-in-stamp kind that one object implements through a
 * non-generic and a generic interface. The constructor casts the same instance to both interfaces.
 * CreateCutJobReader and DataType are routed through the non-generic field, and ContentKeysOf and
 * CreateCutter through the generic one. Each member follows the same steps: it logs a Debug entry
 * with the method name and the rendered arguments, starts a Stopwatch, and calls the inner member.
 * On return it logs the result and the elapsed whole milliseconds. On an exception it logs a
 * Warning and rethrows.
 */
namespace Eldeza.CadViewDocuments.Stamps
{
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.BasicData.Documentation;
    using Eldeza.ModelsRepository.DataCache.Documentation;
    using Guard;
    using Prisarix.Collections.WriteProtected.Constant.List;
    using Prisarix.Common.Logging;
    using System;
    using System.Diagnostics;
    using System.Text;
    
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForReferenceAndAttachedDocumentsRegisterInStampKind
        : ITableInStampKind,
        ITableInStampKind<IReferenceAndAttachedDocumentsRegisterInStamp, IReferenceAndAttachedDocumentsRegisterInStampData>
    {
        internal CallLoggerForReferenceAndAttachedDocumentsRegisterInStampKind(
            object __value,
            ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // The two casts run after both null checks. A value that implements only one of the
            // interfaces makes the constructor throw InvalidCastException, so no half-built
            // wrapper is ever returned.
            __item0 = (ITableInStampKind)__value;
            __item1 = (ITableInStampKind<IReferenceAndAttachedDocumentsRegisterInStamp, IReferenceAndAttachedDocumentsRegisterInStampData>)__value;
        }
        
        /// <summary>
        /// This field and the generic one below hold the same object, so state the inner kind keeps
        /// is shared by the calls made through either field.
        /// </summary>
        private readonly ITableInStampKind __item0;
        private readonly ITableInStampKind<IReferenceAndAttachedDocumentsRegisterInStamp, IReferenceAndAttachedDocumentsRegisterInStampData> __item1;
        private readonly ILogger _logger;
        
        public ITableInStampCutJobReader CreateCutJobReader(
            IConcurrentStampPartsProvider stampPartsProvider,
            IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory,
            IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory,
            IConcurrentTableInStampLayoutWriter layoutWriter)
        {
            // The logged name is that of the wrapped kind's method, not of this wrapper, so the
            // log entries read as calls on the inner kind.
            var methodName = "Eldeza.CadViewDocuments.Stamps.ReferenceAndAttachedDocumentsRegisterInStampKind.CreateCutJobReader";
            var argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Eldeza.CadViewDocuments.Stamps.IConcurrentStampPartsProvider stampPartsProvider = {stampPartsProvider} ");
            argumentsBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory = {tableReferenceBlockPreparerFactory} ");
            argumentsBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory = {documentationRegisterBlockPreparerFactory} ");
            // The four collaborators are only rendered into text here. They are passed on to the
            // inner kind unchanged and in the same order.
            argumentsBuilder.Append($"Eldeza.CadViewDocuments.Stamps.IConcurrentTableInStampLayoutWriter layoutWriter = {layoutWriter} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The cut job reader is created through the non-generic interface, whereas
                // CreateCutter uses the generic one.
                var __result = this.__item0.CreateCutJobReader(
                    stampPartsProvider,
                    tableReferenceBlockPreparerFactory,
                    documentationRegisterBlockPreparerFactory,
                    layoutWriter);
                stopwatch.Stop();
                // The returned reader is handed to the logger as ReturnValue, and how it appears
                // depends on the logger's rendering of that object.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        
        public ConstantList<TableInStampContentKey> ContentKeysOf(
            IReferenceAndAttachedDocumentsRegisterInStampData tableData)
        {
            var methodName = "Eldeza.CadViewDocuments.Stamps.ReferenceAndAttachedDocumentsRegisterInStampKind.ContentKeysOf";
            var argumentsBuilder = new StringBuilder();
            // The table data is rendered through its ToString; a null value renders as empty text
            // and is still passed on to the inner kind.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterInStampData tableData = {tableData} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // ContentKeysOf exists only on the generic interface, so it must go through the
                // generic field.
                var __result = this.__item1.ContentKeysOf(tableData);
                stopwatch.Stop();
                // The list of content keys is logged as it is returned; the same list instance is
                // then handed to the caller.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        
        public ITableInStampDataCutter<IReferenceAndAttachedDocumentsRegisterInStampData> CreateCutter(
            IConcurrentStampPartsProvider stampPartsProvider,
            IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory,
            IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory,
            IConcurrentTableInStampLayoutWriter layoutWriter)
        {
            var methodName = "Eldeza.CadViewDocuments.Stamps.ReferenceAndAttachedDocumentsRegisterInStampKind.CreateCutter";
            var argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Eldeza.CadViewDocuments.Stamps.IConcurrentStampPartsProvider stampPartsProvider = {stampPartsProvider} ");
            argumentsBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentTableReferenceBlockPreparerFactory tableReferenceBlockPreparerFactory = {tableReferenceBlockPreparerFactory} ");
            argumentsBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory = {documentationRegisterBlockPreparerFactory} ");
            argumentsBuilder.Append($"Eldeza.CadViewDocuments.Stamps.IConcurrentTableInStampLayoutWriter layoutWriter = {layoutWriter} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // CreateCutter takes the same four collaborators as CreateCutJobReader, but it is
                // forwarded through the generic field and returns a cutter typed for
                // register-in-stamp data.
                var __result = this.__item1.CreateCutter(
                    stampPartsProvider,
                    tableReferenceBlockPreparerFactory,
                    documentationRegisterBlockPreparerFactory,
                    layoutWriter);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // Only the Warning is written for a failing call; the Stopwatch is left running
                // and its time is dropped.
                throw;
            }
        }
        
        public Type DataType
        {
            get
            {
                // The get_ prefix is how the name of a property getter reads, so property reads
                // show up in the log like method calls.
                var methodName = "Eldeza.CadViewDocuments.Stamps.ReferenceAndAttachedDocumentsRegisterInStampKind.get_DataType";
                var argumentsBuilder = new StringBuilder();
                // No arguments exist for a getter, so the empty builder makes the Arguments
                // placeholder render as empty text.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Each read of DataType is forwarded, timed and logged; no value is cached
                    // here, so repeated reads produce repeated log pairs.
                    var __result = this.__item0.DataType;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
