/*
 * Hands calls on to one object that implements both IConcurrentProgramProductProvider and
 * IConcurrentSpecificStandardProductDataProvider. That object arrives as object and is cast to
 * each interface when the wrapper is built, so both fields refer to it. GetProducts uses the first
 * interface; AddIfContainsFamily and FamilyFacadeType use the second. Each call is bracketed by a
 * debug entry with its arguments and one with its result and duration in milliseconds. Failures
 * are logged as warnings and the exception is rethrown untouched.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.ProgramRepository.Products
{
    /// <summary>
    /// Параллельный поставщик программкиных изделий стандартного значения <see cref="IStandardDocumentsRegisterTemplate"/>.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentStandardDocumentsRegisterTemplateProductDataProvider
        : IConcurrentSpecificStandardProductDataProvider, 
            IConcurrentProgramProductProvider
    {
        /// <summary>
        /// The wrapped object seen as a product provider; it is used only for GetProducts.
        /// </summary>
        private readonly global::Eldeza.ServerUtils.ProgramRepository.Products.IConcurrentProgramProductProvider __item0;
        /// <summary>
        /// The same wrapped object seen as a specific standard provider; it is used for
        /// AddIfContainsFamily and FamilyFacadeType.
        /// </summary>
        private readonly global::Eldeza.ServerUtils.ProgramRepository.Products.IConcurrentSpecificStandardProductDataProvider __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Typed as object so that a single value can serve both forwarded interfaces.
        /// </summary>
        internal CallLoggerForConcurrentStandardDocumentsRegisterTemplateProductDataProvider(
            global::System.Object __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            // The null check precedes the casts, because casting null would succeed and silently
            // leave both fields null.
            global::Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;
            // If __value does not implement this interface, the explicit cast throws
            // InvalidCastException here, before any call is made.
            __item0 = ((global::Eldeza.ServerUtils.ProgramRepository.Products.IConcurrentProgramProductProvider)(__value));
            __item1 = ((global::Eldeza.ServerUtils.ProgramRepository.Products.IConcurrentSpecificStandardProductDataProvider)(__value));
        }

                public Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.BasicData.IProgramProductData> GetProducts()
        {
            // The log always shows
            // ConcurrentStandardDocumentsRegisterTemplateProductDataProvider.GetProducts as
            // written here, regardless of the wrapped object's type.
            var methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardDocumentsRegisterTemplateProductDataProvider.GetProducts";
            global::System.Text.StringBuilder argumentsBuilder = new global::System.Text.StringBuilder();
            // Nothing is appended for a parameterless call, so Arguments is empty.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            // Measures only the wrapped call, since logging happens outside the start and stop.
            // The value is reported in truncated whole milliseconds.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Hands back the wrapped provider's list unchanged; this layer neither copies nor
                // filters it.
                var returnValue = __item0.GetProducts();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(global::System.Exception __exception)
            {
                // A failed call logs the exception but no elapsed time, then the bare throw
                // rethrows it with its original stack.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
    

                public bool AddIfContainsFamily(Eldeza.ModelsRepository.Products.IReadOnlyProduct product)
        {
            var methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardDocumentsRegisterTemplateProductDataProvider.AddIfContainsFamily";
            global::System.Text.StringBuilder argumentsBuilder = new global::System.Text.StringBuilder();
            // Interpolates the product's string form: one printing as "P1" gives "... product = P1
            // ", and null gives an empty value.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Whether the product is added, and the boolean returned, depend only on the
                // wrapped provider.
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
                var methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardDocumentsRegisterTemplateProductDataProvider.get_FamilyFacadeType";
                global::System.Text.StringBuilder argumentsBuilder = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Every access asks the wrapped provider again and logs two debug entries; the
                    // type is not stored here.
                    var returnValue = __item1.FamilyFacadeType;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch(global::System.Exception __exception)
                {
                    // Same as the methods: a warning is logged and the original exception
                    // propagates.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                    throw;
                }
            }
        }
    }
}
