/*
 * Wraps one object that implements four builder and router interfaces and forwards every call to
 * it, writing a debug line before and after each call and a warning when it throws. The
 * constructor casts the single wrapped object once to each interface and keeps the four typed
 * views in fields, and each member calls through the view whose interface declares it. Every
 * forwarding member runs the same steps in order: build a method-name text and an arguments text,
 * log the call, start a stopwatch, call through, stop the watch, log the result and the elapsed
 * milliseconds, then return. An exception is logged and rethrown unchanged. All fields are
 * readonly, so the proxy holds no changing state and adds no call order of its own.
 */
using System;
using System.Collections.Generic;
using Eldeza.Container;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Pipeline;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.Pipeline.Building;
using Eldeza.DescriptionRouters.PipelineImplementation.Building;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these bodies, so stepping into a call on
    /// the proxy goes straight into the wrapped implementation instead of through the logging code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForRepositoryRootPipelineBuilder : IRepositoryRootPipelineBuilder, IRepositoryDescriptionRouterWithNoneData, IRepositoryDescriptionRouter<Eldeza.Functional.None>, IDescriptionBlockStorage
    {
        /// <summary>
        /// Every block registration getter and both Register methods call through this view, so
        /// those members bind to IDescriptionBlockStorage, not to the builder interface.
        /// </summary>
        private readonly IDescriptionBlockStorage __item0;
        /// <summary>
        /// With, ForProducts, Select, SelectLightweight, Where, WhereLightweight, Do and
        /// OnDataStopSatisfying call through this view. In each of them the router's data type is
        /// fixed to None.
        /// </summary>
        private readonly IRepositoryDescriptionRouter<Eldeza.Functional.None> __item1;
        /// <summary>
        /// Only From calls through this view.
        /// </summary>
        private readonly IRepositoryDescriptionRouterWithNoneData __item2;
        /// <summary>
        /// SetRegistrationsPriority and BuildPipeline call through this view.
        /// </summary>
        private readonly IRepositoryRootPipelineBuilder __item3;

        /// <summary>
        /// The implementation arrives as object so that one parameter can serve all four
        /// interfaces. The caller must pass an instance that implements every one of them. If it
        /// does not, one of the casts below throws InvalidCastException and no proxy is created.
        /// </summary>
        internal CallLoggerForRepositoryRootPipelineBuilder(object __value, ILogger logger)
        {
            // These checks have to run before the casts. Casting null to an interface succeeds, so
            // without them all four fields would be null and the failure would only show up as a
            // NullReferenceException on the first forwarded call.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            // The field is declared at the bottom of the class. It is readonly, so this is the
            // only place it is set.
            _logger = logger;
            // All four fields point to the same instance and differ only in static type. That type
            // decides which interface member each forwarded call binds to.
            __item0 = (IDescriptionBlockStorage)__value;
            __item1 = (IRepositoryDescriptionRouter<Eldeza.Functional.None>)__value;
            __item2 = (IRepositoryDescriptionRouterWithNoneData)__value;
            __item3 = (IRepositoryRootPipelineBuilder)__value;
        }

        /// <summary>
        /// Calls the implementation and returns its registration unchanged. The proxy neither
        /// caches nor wraps the result, so two calls reach the implementation twice and write two
        /// pairs of log lines. The compiler checks the TDescription constraint at the call site,
        /// before this body runs.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentProductDescriptionProvider<TDescription>, Eldeza.ModelsRepository.DataProvider.RepositoryObjectId, Eldeza.Functional.Optional<TDescription>> GetProductDescriptionProviderBlockRegistration<TDescription>()
            where TDescription : class, Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription
        {
            // The logged name is the wrapped builder's type name, not this proxy's. It also leaves
            // out the generic argument, so calls for different TDescription types produce
            // identical log lines apart from the returned value.
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetProductDescriptionProviderBlockRegistration";
            // Nothing is appended for a parameterless method, so the Arguments slot in the first
            // log line gets an empty text.
            var __argumentsBuilder = new System.Text.StringBuilder();

            // This line is written before the stopwatch starts, so the time spent formatting and
            // writing it is not part of the elapsed time logged later.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            // Each call creates its own stopwatch, so concurrent calls on the same proxy never
            // share timing state.
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // TDescription is passed on exactly as the caller supplied it.
                var __invokeResult = __item0.GetProductDescriptionProviderBlockRegistration<TDescription>();
                // The watch is stopped before logging, so the figure covers only the wrapped call.
                // ElapsedMilliseconds is a whole number rounded down: a call taking 0.8 ms logs 0,
                // and one taking 12.9 ms logs 12.
                __stopwatch.Stop();
            
                // The registration object is passed to the logger as a template property. How it
                // is rendered depends on the logger and on the object's own formatting.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                // The same instance the implementation produced is returned, so identity checks by
                // callers behave as if the proxy were absent.
                return __invokeResult;
            }
            catch (Exception exception)
            {
                // This catches every exception type. The stopwatch is left running and no elapsed
                // time is logged for a failure. Only the method name and the exception are
                // written, at warning level instead of debug.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                // A bare throw rethrows the same exception object with its original stack trace,
                // so callers see exactly what the wrapped builder threw.
                throw;
            }
        }

        /// <summary>
        /// Works like the product variant above, but the registration is keyed by ProductInstanceId
        /// instead of RepositoryObjectId. TDescription must implement IProductInstanceDescription.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentProductInstanceDescriptionProvider<TDescription>, Eldeza.ModelsRepository.DataProvider.ProductInstanceId, Eldeza.Functional.Optional<TDescription>> GetProductInstanceDescriptionProviderBlockRegistration<TDescription>()
            where TDescription : class, Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductInstanceDescription
        {
            // The name is a fixed literal in each method, so a search of the logs has to use this
            // exact text.
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetProductInstanceDescriptionProviderBlockRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The generic argument reaches the implementation, but it is not recorded anywhere
                // in the log.
                var __invokeResult = __item0.GetProductInstanceDescriptionProviderBlockRegistration<TDescription>();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The returned registration maps a RepositoryObjectId to an Optional of TDescription. The
        /// proxy never looks inside the registration, so whether a description is present is not
        /// visible here.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentViewDescriptionProvider<TDescription>, Eldeza.ModelsRepository.DataProvider.RepositoryObjectId, Eldeza.Functional.Optional<TDescription>> GetViewDescriptionProviderBlockRegistration<TDescription>()
            where TDescription : class, Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IViewDescription
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetViewDescriptionProviderBlockRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The proxy's only work around this call is timing and logging; it changes neither
                // input nor output.
                var __invokeResult = __item0.GetViewDescriptionProviderBlockRegistration<TDescription>();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Non-generic and parameterless. The block's input type is None and its output is a
        /// collection of ModelId. Only the registration is logged, never any model ids, because
        /// this call only obtains the registration.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentProductsInRepositoryProvider, Eldeza.Functional.None, IReadOnlyCollection<Eldeza.ModelsRepository.DataProvider.ModelId>> GetProductsInRepositoryProviderRegistration()
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetProductsInRepositoryProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // An exception from this call skips the debug return line and goes to the catch
                // below.
                var __invokeResult = __item0.GetProductsInRepositoryProviderRegistration();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The returned registration maps one ModelId to one RepositoryObjectId. Its type differs
        /// from the Optional-returning getters, so a missing match cannot be seen from the types
        /// here.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentModelIdToRepositoryObjectIdProvider, Eldeza.ModelsRepository.DataProvider.ModelId, Eldeza.ModelsRepository.DataProvider.RepositoryObjectId> GetModelIdToRepositoryObjectIdProviderRegistration()
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetModelIdToRepositoryObjectIdProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item0.GetModelIdToRepositoryObjectIdProviderRegistration();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Maps a ModelId to a collection of RepositoryObjectId. The collection type is
        /// IReadOnlyCollection, as in the other many-result getters.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentViewsOfProductProvider, Eldeza.ModelsRepository.DataProvider.ModelId, IReadOnlyCollection<Eldeza.ModelsRepository.DataProvider.RepositoryObjectId>> GetViewsOfProductProviderRegistration()
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetViewsOfProductProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item0.GetViewsOfProductProviderRegistration();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Maps a ModelId to a collection of ProductInstanceId.
        /// GetTopInstancesInProductProviderRegistration has the same key and value types but a
        /// different block interface, so the two registrations cannot be swapped for each other by
        /// type.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentInstancesInsideProductProvider, Eldeza.ModelsRepository.DataProvider.ModelId, IReadOnlyCollection<Eldeza.ModelsRepository.DataProvider.ProductInstanceId>> GetInstancesInProductProviderRegistration()
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetInstancesInProductProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item0.GetInstancesInProductProviderRegistration();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Maps a RepositoryObjectId to an Optional RepositoryObjectId.
        /// GetProductOfProductInstanceProviderRegistration has the same key and value shape but a
        /// different block interface.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentViewOfFamilyProvider, Eldeza.ModelsRepository.DataProvider.RepositoryObjectId, Eldeza.Functional.Optional<Eldeza.ModelsRepository.DataProvider.RepositoryObjectId>> GetViewOfFamilyProviderRegistration()
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetViewOfFamilyProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item0.GetViewOfFamilyProviderRegistration();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Maps a FamilyId to an Optional IFamilyFacadeBase. The attached-family getter below has
        /// exactly the same key and value types and differs only in its block interface.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentFamilyFacadeProvider, Eldeza.ModelsRepository.DataProvider.FamilyId, Eldeza.Functional.Optional<Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase>> GetFamilyFacadeProviderBlockRegistration()
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetFamilyFacadeProviderBlockRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // Like every getter here, this one forwards through the IDescriptionBlockStorage
                // view.
                var __invokeResult = __item0.GetFamilyFacadeProviderBlockRegistration();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Same shape as the family facade getter above. Callers choose between the two only by the
        /// block interface in the returned registration type.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentAttachedFamilyFacadeProvider, Eldeza.ModelsRepository.DataProvider.FamilyId, Eldeza.Functional.Optional<Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase>> GetAttachedFamilyFacadeProviderBlockRegistration()
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetAttachedFamilyFacadeProviderBlockRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item0.GetAttachedFamilyFacadeProviderBlockRegistration();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// TFacade must be a class implementing IFamilyFacadeBase. The registration maps a ModelId
        /// to the FamilyId collection for that facade type.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentProductFamilyIdsProvider<TFacade>, Eldeza.ModelsRepository.DataProvider.ModelId, IReadOnlyCollection<Eldeza.ModelsRepository.DataProvider.FamilyId>> GetFamiliesOfProductProviderRegistration<TFacade>()
            where TFacade : class, Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetFamiliesOfProductProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item0.GetFamiliesOfProductProviderRegistration<TFacade>();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Same as the product variant, but keyed by RepositoryObjectId. TFacade appears only in
        /// the block interface type, not in the key or value types.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentViewFamilyIdsProvider<TFacade>, Eldeza.ModelsRepository.DataProvider.RepositoryObjectId, IReadOnlyCollection<Eldeza.ModelsRepository.DataProvider.FamilyId>> GetFamiliesOfViewProviderRegistration<TFacade>()
            where TFacade : class, Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetFamiliesOfViewProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item0.GetFamiliesOfViewProviderRegistration<TFacade>();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Keyed by ProductInstanceId. It returns FamilyId collections whose block interface is
        /// generic over TFacade.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentProductInstanceFamilyIdsProvider<TFacade>, Eldeza.ModelsRepository.DataProvider.ProductInstanceId, IReadOnlyCollection<Eldeza.ModelsRepository.DataProvider.FamilyId>> GetFamiliesOfProductInstanceProviderRegistration<TFacade>()
            where TFacade : class, Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetFamiliesOfProductInstanceProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item0.GetFamiliesOfProductInstanceProviderRegistration<TFacade>();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Despite the instance in its name, the key type here is RepositoryObjectId, not
        /// ProductInstanceId. The value is an Optional RepositoryObjectId.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentProductOfInstanceProvider, Eldeza.ModelsRepository.DataProvider.RepositoryObjectId, Eldeza.Functional.Optional<Eldeza.ModelsRepository.DataProvider.RepositoryObjectId>> GetProductOfProductInstanceProviderRegistration()
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetProductOfProductInstanceProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item0.GetProductOfProductInstanceProviderRegistration();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The attached-family counterpart of GetFamiliesOfProductInstanceProviderRegistration. It
        /// has the same key and value types but its own block interface.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentProductInstanceAttachedFamilyIdsProvider<TFacade>, Eldeza.ModelsRepository.DataProvider.ProductInstanceId, IReadOnlyCollection<Eldeza.ModelsRepository.DataProvider.FamilyId>> GetAttachedFamiliesOfProductInstanceProviderRegistration<TFacade>()
            where TFacade : class, Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetAttachedFamiliesOfProductInstanceProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item0.GetAttachedFamiliesOfProductInstanceProviderRegistration<TFacade>();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// TFacade must implement both IPredefinedFamilyFacade and ISingleFamilyFacade. The result
        /// uses IConcurrentCalculationBlock directly, so its type equals the registration parameter
        /// of RegisterFamilyAttachingBlock when TData is TFacade. A value from this getter can
        /// therefore be passed straight into that method.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.IConcurrentCalculationBlock<Eldeza.ModelsRepository.DataProvider.ProductInstanceId, Eldeza.Functional.Optional<TFacade>>, Eldeza.ModelsRepository.DataProvider.ProductInstanceId, Eldeza.Functional.Optional<TFacade>> GetFacadeEvenIfNotAttachedProviderRegistration<TFacade>()
            where TFacade : class, Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade, Eldeza.ModelsRepository.PredefinedFamilies.ISingleFamilyFacade
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetFacadeEvenIfNotAttachedProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item0.GetFacadeEvenIfNotAttachedProviderRegistration<TFacade>();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Same ModelId-to-ProductInstanceId-collection shape as
        /// GetInstancesInProductProviderRegistration, behind a separate block interface.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentTopInstancesInsideProductProvider, Eldeza.ModelsRepository.DataProvider.ModelId, IReadOnlyCollection<Eldeza.ModelsRepository.DataProvider.ProductInstanceId>> GetTopInstancesInProductProviderRegistration()
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetTopInstancesInProductProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item0.GetTopInstancesInProductProviderRegistration();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Maps a ProductInstanceId to a collection of ProductInstanceId, so the key and the
        /// elements share one id type.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentInstancesInsideInstanceProvider, Eldeza.ModelsRepository.DataProvider.ProductInstanceId, IReadOnlyCollection<Eldeza.ModelsRepository.DataProvider.ProductInstanceId>> GetInstancesInInstanceProviderRegistration()
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetInstancesInInstanceProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item0.GetInstancesInInstanceProviderRegistration();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The top-level counterpart of the getter above, with identical key and element types and
        /// a separate block interface.
        /// </summary>
        public Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.BimBlocks.IConcurrentTopInstancesInsideInstanceProvider, Eldeza.ModelsRepository.DataProvider.ProductInstanceId, IReadOnlyCollection<Eldeza.ModelsRepository.DataProvider.ProductInstanceId>> GetTopInstancesInInstanceProviderRegistration()
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.GetTopInstancesInInstanceProviderRegistration";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // This is the last getter that forwards through __item0.
                var __invokeResult = __item0.GetTopInstancesInInstanceProviderRegistration();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Returns nothing, so success is logged without a return value. Both arguments are written
        /// into the call line. The TFamily constraints are enforced by the compiler, not checked
        /// again here.
        /// </summary>
        public void RegisterFamilyAttachingBlock<TData, TFamily>(Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.IConcurrentCalculationBlock<Eldeza.ModelsRepository.DataProvider.ProductInstanceId, Eldeza.Functional.Optional<TData>>, Eldeza.ModelsRepository.DataProvider.ProductInstanceId, Eldeza.Functional.Optional<TData>> registration, System.Action<TData, IAttachable<TFamily>> action)
            where TFamily : class, Eldeza.ModelsRepository.PredefinedFamilies.ISingleFamilyFacade, Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.RegisterFamilyAttachingBlock";
            var __argumentsBuilder = new System.Text.StringBuilder();
            // The type text inside this literal is fixed, so the log shows the words TData and
            // TFamily instead of the actual type arguments. Interpolation calls ToString on
            // registration, and a null registration leaves nothing after the equals sign.
            __argumentsBuilder.Append($"Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.IConcurrentCalculationBlock<Eldeza.ModelsRepository.DataProvider.ProductInstanceId, Eldeza.Functional.Optional<TData>>, Eldeza.ModelsRepository.DataProvider.ProductInstanceId, Eldeza.Functional.Optional<TData>> registration = {registration} ");
            // Delegates do not override ToString, so the action appears as its delegate type name,
            // not as the method it targets. Every Append ends with a space, so the two parts read
            // as "registration = R action = A ".
            __argumentsBuilder.Append($"System.Action<TData, Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching.IAttachable<TFamily>> action = {action} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // An exception here is logged once by the catch below and then reaches the caller
                // unchanged.
                __item0.RegisterFamilyAttachingBlock<TData, TFamily>(registration, action);
                __stopwatch.Stop();
            
                // This form of the line has no ReturnValue slot, which marks the void members in
                // the logs.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards a registration together with a notifier for the same TInput. The proxy only
        /// logs both values and passes them on without using either.
        /// </summary>
        public void RegisterExternallyInvalidatedBlock<TInput, TOutput>(Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.IConcurrentCalculationBlock<TInput, TOutput>, TInput, TOutput> registration, IDescriptionNotifier<TInput> notifier)
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.RegisterExternallyInvalidatedBlock";
            var __argumentsBuilder = new System.Text.StringBuilder();
            __argumentsBuilder.Append($"Eldeza.Pipeline.Building.IRegistration<Eldeza.Pipeline.IConcurrentCalculationBlock<TInput, TOutput>, TInput, TOutput> registration = {registration} ");
            // The notifier is formatted with ToString, so unless its type overrides that, the log
            // shows only its type name.
            __argumentsBuilder.Append($"Eldeza.DescriptionRouters.DescriptionRouters.IDescriptionNotifier<TInput> notifier = {notifier} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The arguments are passed in the same order they were received.
                __item0.RegisterExternallyInvalidatedBlock<TInput, TOutput>(registration, notifier);
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards to the router view. The returned router pairs a read-only collection of
        /// TAdditionalData with None, and the proxy does not wrap that router, so calls made on it
        /// are not logged here.
        /// </summary>
        public IRepositoryDescriptionRouter<System.ValueTuple<IReadOnlyCollection<TAdditionalData>, Eldeza.Functional.None>> With<TAdditionalData>(System.Func<IRepositoryContentSelector, IProductContentSelector<TAdditionalData>> selector)
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.With";
            var __argumentsBuilder = new System.Text.StringBuilder();
            // The selector is only formatted as text here and is not invoked; any call to it
            // happens inside the implementation.
            __argumentsBuilder.Append($"System.Func<Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors.IRepositoryContentSelector, Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors.IProductContentSelector<TAdditionalData>> selector = {selector} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // From here on, calls go to the router view instead of the block storage view.
                var __invokeResult = __item1.With<TAdditionalData>(selector);
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Returns a product router typed as a tuple of None and TProductData. As with With, any
        /// further calls on the returned router bypass this proxy's logging.
        /// </summary>
        public IProductDescriptionRouter<System.ValueTuple<Eldeza.Functional.None, TProductData>> ForProducts<TProductData>()
            where TProductData : class, Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.ForProducts";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The TProductData constraint is checked at compile time; nothing is validated at
                // run time here.
                var __invokeResult = __item1.ForProducts<TProductData>();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Select receives a None value from the implementation, so the selector's input carries no
        /// data. The log records only the delegate's type name.
        /// </summary>
        public IRepositoryDescriptionRouter<TSelectedData> Select<TSelectedData>(System.Func<Eldeza.Functional.None, TSelectedData> selector)
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.Select";
            var __argumentsBuilder = new System.Text.StringBuilder();
            __argumentsBuilder.Append($"System.Func<Eldeza.Functional.None, TSelectedData> selector = {selector} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The returned router is typed by TSelectedData and is passed back without being
                // wrapped.
                var __invokeResult = __item1.Select<TSelectedData>(selector);
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Same signature and logging as Select. Which of the two the implementation treats
        /// differently cannot be seen from this proxy.
        /// </summary>
        public IRepositoryDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(System.Func<Eldeza.Functional.None, TSelectedData> selector)
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.SelectLightweight";
            var __argumentsBuilder = new System.Text.StringBuilder();
            __argumentsBuilder.Append($"System.Func<Eldeza.Functional.None, TSelectedData> selector = {selector} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // A failure is logged under the SelectLightweight name, which keeps it apart from
                // Select failures in the logs.
                var __invokeResult = __item1.SelectLightweight<TSelectedData>(selector);
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The predicate is never called by the proxy. Only its delegate type name goes into the
        /// arguments text.
        /// </summary>
        public IRepositoryDescriptionRouter<Eldeza.Functional.None> Where(System.Func<Eldeza.Functional.None, bool> predicate)
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.Where";
            var __argumentsBuilder = new System.Text.StringBuilder();
            __argumentsBuilder.Append($"System.Func<Eldeza.Functional.None, bool> predicate = {predicate} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __invokeResult = __item1.Where(predicate);
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Same signature as Where, returning a router that keeps None as its data type.
        /// </summary>
        public IRepositoryDescriptionRouter<Eldeza.Functional.None> WhereLightweight(System.Func<Eldeza.Functional.None, bool> predicate)
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.WhereLightweight";
            var __argumentsBuilder = new System.Text.StringBuilder();
            __argumentsBuilder.Append($"System.Func<Eldeza.Functional.None, bool> predicate = {predicate} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The returned router is a separate object and has no logging of its own.
                var __invokeResult = __item1.WhereLightweight(predicate);
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Void member, so success logs only the elapsed time. The action is never run by the proxy
        /// itself.
        /// </summary>
        public void Do(System.Action<Eldeza.Functional.None> action)
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.Do";
            var __argumentsBuilder = new System.Text.StringBuilder();
            __argumentsBuilder.Append($"System.Action<Eldeza.Functional.None> action = {action} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // Any exception thrown by the action during this call surfaces here and is logged
                // as a failure of Do.
                __item1.Do(action);
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Takes a parameterless action. It is only passed on and formatted, never invoked here.
        /// </summary>
        public void OnDataStopSatisfying(System.Action action)
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.OnDataStopSatisfying";
            var __argumentsBuilder = new System.Text.StringBuilder();
            // An Action has no parameters, so its logged type name is just System.Action.
            __argumentsBuilder.Append($"System.Action action = {action} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                __item1.OnDataStopSatisfying(action);
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards through the None-data view. Both type arguments are left out of the log, so the
        /// Arguments slot is empty and the log cannot show which provider type was requested.
        /// </summary>
        public TDescriptionRouter From<TRouterProvider, TDescriptionRouter>() where TRouterProvider : Eldeza.DescriptionRouters.DescriptionRouters.IRouterProvider<TDescriptionRouter>
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.From";
            var __argumentsBuilder = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The generic arguments are passed through unchanged, and the returned router is
                // logged and returned as is.
                var __invokeResult = __item2.From<TRouterProvider, TDescriptionRouter>();
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards to the builder view. The priority value is formatted into the arguments text
        /// before the call, whatever the logger's level.
        /// </summary>
        public void SetRegistrationsPriority(SubscriberPriority priority)
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.SetRegistrationsPriority";
            var __argumentsBuilder = new System.Text.StringBuilder();
            // The priority is rendered with ToString, so the log shows that type's own text form
            // of the value.
            __argumentsBuilder.Append($"Eldeza.DescriptionRouters.SubscriberPriority priority = {priority} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // Its effect on later registrations belongs to the implementation; the proxy
                // stores nothing.
                __item3.SetRegistrationsPriority(priority);
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards the lifetime to the implementation and returns the controller it builds. The
        /// controller is returned unwrapped, so calls made on it are not logged by this proxy.
        /// </summary>
        public IConcurrentRepositoryPipelineController BuildPipeline(Eldeza.Container.IAsyncLifetime lifetime)
        {
            var __methodName = "Eldeza.DescriptionRouters.PipelineImplementation.Building.RepositoryRootPipelineBuilder.BuildPipeline";
            var __argumentsBuilder = new System.Text.StringBuilder();
            // The lifetime object is formatted with ToString for the call line.
            __argumentsBuilder.Append($"Eldeza.Container.IAsyncLifetime lifetime = {lifetime} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());

            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // Exceptions thrown while building are logged at warning level with the
                // BuildPipeline name and then rethrown.
                var __invokeResult = __item3.BuildPipeline(lifetime);
                __stopwatch.Stop();
            
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __invokeResult, __stopwatch.ElapsedMilliseconds);
                return __invokeResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// This logger is shared by every member. It is assigned once in the constructor and never
        /// replaced.
        /// </summary>
        private readonly ILogger _logger;
    }
}
