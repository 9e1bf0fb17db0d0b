/*
 * Relays calls to a single object that must implement both IConcurrentProgramProductProvider and
 * IConcurrentSpecificStandardProductDataProvider. The constructor receives it as object and casts
 * it to each interface, so the two fields share one instance. GetProducts is routed through the
 * first interface, while AddIfContainsFamily and FamilyFacadeType use the second. Around each call
 * a debug entry records the arguments, and another records the returned value and the elapsed
 * milliseconds. Exceptions are logged as warnings and rethrown as they are.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.ProgramRepository.Products
{
    /// <summary>
    /// Параллельный поставщик программкиных изделий стандартного значения <see cref="IStandardDocumentTitleStampTemplate"/>.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentStandardDocumentTitleStampTemplateProductDataProvider
        : IConcurrentSpecificStandardProductDataProvider, 
            IConcurrentProgramProductProvider
    {
        /// <summary>
        /// Points to the same object as __item1; only GetProducts is called through this view.
        /// </summary>
        private readonly global::Eldeza.ServerUtils.ProgramRepository.Products.IConcurrentProgramProductProvider __item0;
        /// <summary>
        /// Points to the same object as __item0; AddIfContainsFamily and FamilyFacadeType are
        /// called through this view.
        /// </summary>
        private readonly global::Eldeza.ServerUtils.ProgramRepository.Products.IConcurrentSpecificStandardProductDataProvider __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Accepts object because the one wrapped value has to be usable as two different
        /// interfaces.
        /// </summary>
        internal CallLoggerForConcurrentStandardDocumentTitleStampTemplateProductDataProvider(
            global::System.Object __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            // Null is refused before the casts, since a cast of null does not throw and would
            // leave both fields null.
            global::Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;
            // An explicit cast throws InvalidCastException for an object without this interface. A
            // mismatched object therefore fails at construction instead of on first use.
            __item0 = ((global::Eldeza.ServerUtils.ProgramRepository.Products.IConcurrentProgramProductProvider)(__value));
            __item1 = ((global::Eldeza.ServerUtils.ProgramRepository.Products.IConcurrentSpecificStandardProductDataProvider)(__value));
        }

                public Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.BasicData.IProgramProductData> GetProducts()
        {
            // This constant names
            // ConcurrentStandardDocumentTitleStampTemplateProductDataProvider.GetProducts,
            // whatever the real type of the wrapped object is.
            var methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardDocumentTitleStampTemplateProductDataProvider.GetProducts";
            global::System.Text.StringBuilder argumentsBuilder = new global::System.Text.StringBuilder();
            // With no parameters, the Arguments value is an empty string.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            // Started after the opening entry and stopped before the closing one, so only the
            // wrapped call is timed. Fractions of a millisecond are dropped.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Returns the wrapped provider's list as is; nothing is copied or filtered here.
                var returnValue = __item0.GetProducts();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(global::System.Exception __exception)
            {
                // On failure no duration is logged, and the bare throw preserves the original
                // exception and stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
    

                public bool AddIfContainsFamily(Eldeza.ModelsRepository.Products.IReadOnlyProduct product)
        {
            var methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardDocumentTitleStampTemplateProductDataProvider.AddIfContainsFamily";
            global::System.Text.StringBuilder argumentsBuilder = new global::System.Text.StringBuilder();
            // Uses the product's string form, so one that prints as "P1" gives "... product = P1
            // ". A null product prints as nothing.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The result is decided entirely by the wrapped provider and passed back
                // unchanged.
                var returnValue = __item1.AddIfContainsFamily(product);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
    

                public System.Type FamilyFacadeType
        {
            get
            {
                var methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardDocumentTitleStampTemplateProductDataProvider.get_FamilyFacadeType";
                global::System.Text.StringBuilder argumentsBuilder = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Nothing is cached: each read reaches the wrapped provider and writes two
                    // debug entries.
                    var returnValue = __item1.FamilyFacadeType;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch(global::System.Exception __exception)
                {
                    // Mirrors the methods: log a warning, then rethrow the original exception.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                    throw;
                }
            }
        }
    }
}
