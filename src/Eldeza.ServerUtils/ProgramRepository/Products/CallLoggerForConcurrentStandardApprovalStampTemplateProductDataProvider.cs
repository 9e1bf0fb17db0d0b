/*
 * Forwards calls to one object that implements both IConcurrentProgramProductProvider and
 * IConcurrentSpecificStandardProductDataProvider. That object arrives untyped and is cast once to
 * each interface in the constructor, so both fields point to the same instance. Product listing
 * goes through the first interface; family membership checks and the facade type go through the
 * second. Every call logs a debug entry with its arguments, then the result and the elapsed
 * milliseconds. A failure is logged as a warning and rethrown unchanged.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.ProgramRepository.Products
{
    /// <summary>
    /// Параллельный поставщик программкиных изделий стандартного значения <see cref="IStandardApprovalStampTemplate"/>.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentStandardApprovalStampTemplateProductDataProvider
        : IConcurrentSpecificStandardProductDataProvider, 
            IConcurrentProgramProductProvider
    {
        /// <summary>
        /// Same instance as __item1, seen through the interface that supplies GetProducts.
        /// </summary>
        private readonly global::Eldeza.ServerUtils.ProgramRepository.Products.IConcurrentProgramProductProvider __item0;
        /// <summary>
        /// Same instance as __item0, seen through the interface that supplies AddIfContainsFamily
        /// and FamilyFacadeType.
        /// </summary>
        private readonly global::Eldeza.ServerUtils.ProgramRepository.Products.IConcurrentSpecificStandardProductDataProvider __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// The parameter is typed as object so that one value can be cast to both interfaces the
        /// wrapper forwards to.
        /// </summary>
        internal CallLoggerForConcurrentStandardApprovalStampTemplateProductDataProvider(
            global::System.Object __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            // The null check comes before the casts, because casting null succeeds silently and
            // would leave both fields null.
            global::Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;
            // Each explicit cast throws InvalidCastException when __value lacks that interface. A
            // mismatched object therefore fails here, at construction, rather than at a later
            // call.
            __item0 = ((global::Eldeza.ServerUtils.ProgramRepository.Products.IConcurrentProgramProductProvider)(__value));
            __item1 = ((global::Eldeza.ServerUtils.ProgramRepository.Products.IConcurrentSpecificStandardProductDataProvider)(__value));
        }

                public Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.BasicData.IProgramProductData> GetProducts()
        {
            // A fixed name for
            // ConcurrentStandardApprovalStampTemplateProductDataProvider.GetProducts is logged,
            // whatever object was actually wrapped.
            var methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardApprovalStampTemplateProductDataProvider.GetProducts";
            global::System.Text.StringBuilder argumentsBuilder = new global::System.Text.StringBuilder();
            // GetProducts takes no arguments, so Arguments is logged as an empty string.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            // The stopwatch measures only the wrapped call, since it starts after the first entry
            // and stops before the second. Durations are truncated to whole milliseconds.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The list comes back exactly as the wrapped provider returns it; this wrapper
                // does not copy or filter it.
                var returnValue = __item0.GetProducts();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(global::System.Exception __exception)
            {
                // Logs the exception without a duration, then the bare throw rethrows it with its
                // original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
    

                public bool AddIfContainsFamily(Eldeza.ModelsRepository.Products.IReadOnlyProduct product)
        {
            var methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardApprovalStampTemplateProductDataProvider.AddIfContainsFamily";
            global::System.Text.StringBuilder argumentsBuilder = new global::System.Text.StringBuilder();
            // The product is rendered through string interpolation, so a product named P1 whose
            // string form is "P1" gives "... product = P1 ", and a null product leaves the value
            // empty.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The true or false answer comes from the wrapped provider; this wrapper only
                // reports it.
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
                var methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardApprovalStampTemplateProductDataProvider.get_FamilyFacadeType";
                global::System.Text.StringBuilder argumentsBuilder = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Read through __item1 on every access, with no caching, and logged twice each
                    // time.
                    var returnValue = __item1.FamilyFacadeType;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch(global::System.Exception __exception)
                {
                    // Same failure handling as the methods: a warning entry, then the original
                    // exception rethrown.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                    throw;
                }
            }
        }
    }
}
