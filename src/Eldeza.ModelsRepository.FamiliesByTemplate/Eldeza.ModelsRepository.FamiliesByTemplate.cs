/*
 * Wraps three family-by-template services in logging decorators and declares the four service
 * interfaces they are built on. Each decorator holds an inner implementation and a logger and
 * forwards every call unchanged. Around each call it logs the method name and arguments at Debug,
 * times the inner call, and logs the result and elapsed milliseconds on success. If the inner call
 * throws, it logs the exception at Warning and rethrows it. The decorators keep no other state, so
 * their only effect is the log output plus the time spent building it.
 */
using System;
using System.Text;
using System.Diagnostics;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;

#nullable enable

namespace Eldeza.ModelsRepository.FamiliesByTemplate
{
    /// <summary>
    /// Logging decorator for IConcurrentLeaderByLeaderTemplateCreator. DebuggerStepThrough makes
    /// the debugger step over this wrapper's code, so stepping into a call goes on to the inner
    /// implementation.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentLeaderByLeaderTemplateCreator : IConcurrentLeaderByLeaderTemplateCreator {
        /// <summary>
        /// Inner implementation that every call is forwarded to; it is set once in the constructor
        /// and never replaced.
        /// </summary>
        private readonly IConcurrentLeaderByLeaderTemplateCreator __item0;
        /// <summary>
        /// Sink for the call, return and exception entries; it is shared by every method of this
        /// instance.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Both arguments are checked for null before either field is assigned, so a failed check
        /// leaves no partly built decorator. The constructor is internal, so only code in this
        /// assembly can create the wrapper even though the class is public.
        /// </summary>
        internal CallLoggerForConcurrentLeaderByLeaderTemplateCreator(IConcurrentLeaderByLeaderTemplateCreator __value, ILogger logger) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull<IConcurrentLeaderByLeaderTemplateCreator>(__value, "__value");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull<Prisarix.Common.Logging.ILogger>(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }
        
        /// <summary>
        /// Forwards to the inner creator with the same arguments and returns the inner result
        /// unchanged. The only added behaviour is the Debug entries before and after the call and
        /// the Warning entry on failure.
        /// </summary>
        public Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.BasicData.Leaders.ILeaderBase> CreateWithBasicTemplateProductValidation(IRepositoryAccess access, Eldeza.ModelsRepository.DataProvider.ViewId viewId, Eldeza.ModelsRepository.BasicData.Leaders.StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate) {
            // Fixed name written into every entry for this method. It is a literal, so renaming
            // the method or the wrapped class does not change what the log shows.
            var mn = "Eldeza.ModelsRepository.FamiliesByTemplate.ConcurrentLeaderByLeaderTemplateCreator.CreateWithBasicTemplateProductValidation";
            // Collects one "type name = value" fragment per parameter. Each value is rendered
            // through string interpolation, so a null argument appears as an empty value rather
            // than throwing.
            var ma = new System.Text.StringBuilder();
            ma.Append($"Eldeza.ModelsRepository.Connection.IRepositoryAccess access = {access} ");
            ma.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            ma.Append($"Eldeza.ModelsRepository.BasicData.Leaders.StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate = {stateOfViewWithLeadersByTemplate} ");
            // The argument text is built before this call, so that work is done whether or not the
            // logger writes Debug entries.
            _logger.Debug("{MethodName} is called {Arguments}", mn, ma.ToString());
            // Timing starts after the argument text is built, so the reported milliseconds cover
            // only the inner call.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Any exception from the inner call skips the timing entry and goes straight to
                // the catch block.
                var result = __item0.CreateWithBasicTemplateProductValidation(access, viewId, stateOfViewWithLeadersByTemplate);
                // The stopwatch is stopped before the result is logged, so the time spent writing
                // the log entry is not counted.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", mn, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception ex)
            {
                // Failures are logged at Warning with the exception object itself rather than its
                // message. No elapsed time is logged on this path.
                _logger.Warning("{MethodName} throws {@Exception}", mn, ex);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see exactly what the inner creator threw.
                throw;
            }
        }
        
        /// <summary>
        /// Forwards all six arguments unchanged to the inner creator and returns its status.
        /// </summary>
        public LeadersByTemplateRecreationStatus RecreateChangedLeaders(IRepositoryAccess access, Eldeza.ModelsRepository.DataProvider.ViewId viewId, Eldeza.ModelsRepository.BasicData.Leaders.StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate, Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.FamilyId> oldLeaderByTemplateFamilyIds, System.Predicate<Eldeza.ModelsRepository.BasicData.Leaders.ITemplateLeaderReference> isChangedLeaderByTemplate, System.Predicate<Eldeza.ModelsRepository.DataProvider.ModelId> isValidLeaderTemplateProductId) {
            var mn = "Eldeza.ModelsRepository.FamiliesByTemplate.ConcurrentLeaderByLeaderTemplateCreator.RecreateChangedLeaders";
            var ma = new System.Text.StringBuilder();
            ma.Append($"Eldeza.ModelsRepository.Connection.IRepositoryAccess access = {access} ");
            ma.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            ma.Append($"Eldeza.ModelsRepository.BasicData.Leaders.StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate = {stateOfViewWithLeadersByTemplate} ");
            ma.Append($"Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.FamilyId> oldLeaderByTemplateFamilyIds = {oldLeaderByTemplateFamilyIds} ");
            // A delegate has no readable text form, so interpolating the two predicates logs their
            // type names, not what they test.
            ma.Append($"System.Predicate<Eldeza.ModelsRepository.BasicData.Leaders.ITemplateLeaderReference> isChangedLeaderByTemplate = {isChangedLeaderByTemplate} ");
            ma.Append($"System.Predicate<Eldeza.ModelsRepository.DataProvider.ModelId> isValidLeaderTemplateProductId = {isValidLeaderTemplateProductId} ");
            _logger.Debug("{MethodName} is called {Arguments}", mn, ma.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The predicates are passed through as received. Any calls the inner creator makes
                // to them are not logged here.
                var result = __item0.RecreateChangedLeaders(access, viewId, stateOfViewWithLeadersByTemplate, oldLeaderByTemplateFamilyIds, isChangedLeaderByTemplate, isValidLeaderTemplateProductId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", mn, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", mn, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Logging decorator for IConcurrentDwgViewTemplateFamilyTransformationApplier. It logs the one
    /// method and the one property of that interface in the same way as the other wrappers.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentTraceGraphicSymbolDwgViewTemplateFamilyTransformationApplier : IConcurrentDwgViewTemplateFamilyTransformationApplier {
        /// <summary>
        /// Inner transformation applier. Each call made through this wrapper reaches it exactly
        /// once.
        /// </summary>
        private readonly IConcurrentDwgViewTemplateFamilyTransformationApplier __item0;
        private readonly ILogger _logger;
        internal CallLoggerForConcurrentTraceGraphicSymbolDwgViewTemplateFamilyTransformationApplier(IConcurrentDwgViewTemplateFamilyTransformationApplier __value, ILogger logger) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull<IConcurrentDwgViewTemplateFamilyTransformationApplier>(__value, "__value");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull<Prisarix.Common.Logging.ILogger>(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }
        
        /// <summary>
        /// cameraTransformation is an in parameter, so the struct is received as a read-only
        /// reference. It is interpolated into the log text and then passed on with in.
        /// </summary>
        public void ApplyFamilyTransformation(Eldeza.ModelsRepository.Products.IReadOnlyProductInstance templateProductInstance, Eldeza.ModelsRepository.Products.IReadOnlyProductInstance targetProductInstance, Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily templateFamily, Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily targetFamily, in Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation, Prisarix.Common.InternationalSystemOfUnits.PositiveScalar targetViewToTemplateViewRelativeScale) {
            var mn = "Eldeza.ModelsRepository.FamiliesByTemplate.ConcurrentTraceGraphicSymbolDwgViewTemplateFamilyTransformationApplier.ApplyFamilyTransformation";
            var ma = new System.Text.StringBuilder();
            ma.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance templateProductInstance = {templateProductInstance} ");
            ma.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance targetProductInstance = {targetProductInstance} ");
            ma.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily templateFamily = {templateFamily} ");
            ma.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily targetFamily = {targetFamily} ");
            ma.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation = {cameraTransformation} ");
            // targetViewToTemplateViewRelativeScale is logged using the ToString of its scalar
            // type.
            ma.Append($"Prisarix.Common.InternationalSystemOfUnits.PositiveScalar targetViewToTemplateViewRelativeScale = {targetViewToTemplateViewRelativeScale} ");
            _logger.Debug("{MethodName} is called {Arguments}", mn, ma.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The inner applier is expected to change targetFamily through its interface. The
                // wrapper does not look at that family before or after the call.
                __item0.ApplyFamilyTransformation(templateProductInstance, targetProductInstance, templateFamily, targetFamily, in cameraTransformation, targetViewToTemplateViewRelativeScale);
                stopwatch.Stop();
                // The method returns void, so the success entry uses a template without a
                // ReturnValue placeholder and carries only the elapsed time.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", mn, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", mn, ex);
                throw;
            }
        }
        
        /// <summary>
        /// Property getter wrapped like a method. Every read is forwarded to the inner applier and
        /// logged, so the value is not cached here.
        /// </summary>
        public System.Type FamilyFacadeType { get {
            // The name follows the get_ naming that the compiler gives property getters.
            var mn = "Eldeza.ModelsRepository.FamiliesByTemplate.ConcurrentTraceGraphicSymbolDwgViewTemplateFamilyTransformationApplier.get_FamilyFacadeType";
            var ma = new System.Text.StringBuilder();
            // A getter has no parameters, so the Arguments entry is always an empty string.
            _logger.Debug("{MethodName} is called {Arguments}", mn, ma.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The returned Type is logged through the ReturnValue placeholder and then passed
                // back unchanged.
                var result = __item0.FamilyFacadeType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", mn, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", mn, ex);
                throw;
            }
        } }
    }

    /// <summary>
    /// Internal logging decorator for IFamilyByTemplateTranslator. Unlike the other two, the class
    /// itself is internal, so only code in this assembly can refer to the type.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, InterceptorProxyClass]
    internal sealed class CallLoggerForFamilyByTemplateTranslator : IFamilyByTemplateTranslator {
        private readonly IFamilyByTemplateTranslator __item0;
        private readonly ILogger _logger;
        /// <summary>
        /// The same null checks and assignment order as the other decorators.
        /// </summary>
        internal CallLoggerForFamilyByTemplateTranslator(IFamilyByTemplateTranslator __value, ILogger logger) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull<IFamilyByTemplateTranslator>(__value, "__value");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull<Prisarix.Common.Logging.ILogger>(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }
        
        /// <summary>
        /// sourceBoundProductInstanceId is an Optional and is logged through its own text form. The
        /// wrapper passes it on without checking whether it holds a value.
        /// </summary>
        public void TranslateProperties(Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, Eldeza.Functional.Optional<Eldeza.ModelsRepository.DataProvider.ProductInstanceId> sourceBoundProductInstanceId, Eldeza.ModelsRepository.DataProvider.ProductInstanceId destinationBoundProductInstanceId, Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily, Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily destinationFamily) {
            var mn = "Eldeza.ModelsRepository.FamiliesByTemplate.FamilyByTemplateTranslator.TranslateProperties";
            var ma = new System.Text.StringBuilder();
            ma.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            ma.Append($"Eldeza.Functional.Optional<Eldeza.ModelsRepository.DataProvider.ProductInstanceId> sourceBoundProductInstanceId = {sourceBoundProductInstanceId} ");
            ma.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId destinationBoundProductInstanceId = {destinationBoundProductInstanceId} ");
            ma.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily = {sourceFamily} ");
            ma.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily destinationFamily = {destinationFamily} ");
            _logger.Debug("{MethodName} is called {Arguments}", mn, ma.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The translator writes into destinationFamily. The wrapper only logs the call's
                // arguments, duration and any exception.
                __item0.TranslateProperties(readAccess, sourceBoundProductInstanceId, destinationBoundProductInstanceId, sourceFamily, destinationFamily);
                stopwatch.Stop();
                // Again no return value, so the entry records only the method name and the time.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", mn, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", mn, ex);
                throw;
            }
        }
        
        /// <summary>
        /// Forwards the match check and returns the inner bool unchanged, so a false result is
        /// logged at Debug like any other result.
        /// </summary>
        public bool DoesMatchRequiredFamilies(Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, Eldeza.ModelsRepository.Products.IReadOnlyProduct requiredFamiliesComposition, Eldeza.ModelsRepository.Products.IReadOnlyProductInstance destinationProductInstance) {
            var mn = "Eldeza.ModelsRepository.FamiliesByTemplate.FamilyByTemplateTranslator.DoesMatchRequiredFamilies";
            var ma = new System.Text.StringBuilder();
            ma.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            ma.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct requiredFamiliesComposition = {requiredFamiliesComposition} ");
            ma.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance destinationProductInstance = {destinationProductInstance} ");
            _logger.Debug("{MethodName} is called {Arguments}", mn, ma.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Both true and false are normal results here and reach the success entry. Only an
                // exception reaches the Warning entry.
                var result = __item0.DoesMatchRequiredFamilies(readAccess, requiredFamiliesComposition, destinationProductInstance);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", mn, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", mn, ex);
                throw;
            }
        }
        
        /// <summary>
        /// Takes the same three arguments as DoesMatchRequiredFamilies but returns the list of
        /// mismatches instead of a yes or no answer.
        /// </summary>
        public Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.FamiliesMismatchInfo> GetFamilyMismatches(Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, Eldeza.ModelsRepository.Products.IReadOnlyProduct requiredFamiliesComposition, Eldeza.ModelsRepository.Products.IReadOnlyProductInstance destinationProductInstance) {
            var mn = "Eldeza.ModelsRepository.FamiliesByTemplate.FamilyByTemplateTranslator.GetFamilyMismatches";
            var ma = new System.Text.StringBuilder();
            ma.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            ma.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct requiredFamiliesComposition = {requiredFamiliesComposition} ");
            ma.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance destinationProductInstance = {destinationProductInstance} ");
            _logger.Debug("{MethodName} is called {Arguments}", mn, ma.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The list returned by the inner translator is logged and handed back as it is.
                var result = __item0.GetFamilyMismatches(readAccess, requiredFamiliesComposition, destinationProductInstance);
                stopwatch.Stop();
                // How much of the list the log shows depends on the ConstantList's text form and
                // the logger.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", mn, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", mn, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Contract wrapped by the trace-graphic-symbol decorator: a read-only type property plus a
    /// method that applies a camera transformation and a relative scale to a target family.
    /// </summary>
    public interface IConcurrentDwgViewTemplateFamilyTransformationApplier {
        /// <summary>
        /// Read-only property, exposed through a getter only.
        /// </summary>
        System.Type FamilyFacadeType { get; }
        /// <summary>
        /// targetFamily is the only family parameter with a writable interface type. templateFamily
        /// and both product instances use read-only interfaces.
        /// </summary>
        void ApplyFamilyTransformation(Eldeza.ModelsRepository.Products.IReadOnlyProductInstance templateProductInstance, Eldeza.ModelsRepository.Products.IReadOnlyProductInstance targetProductInstance, Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily templateFamily, Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily targetFamily, in Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct cameraTransformation, Prisarix.Common.InternationalSystemOfUnits.PositiveScalar targetViewToTemplateViewRelativeScale);
    }

    /// <summary>
    /// Creation contract that takes repository access and a creation context and returns a
    /// FamilyByViewTemplateCreationResult. No logging wrapper for it is declared here.
    /// </summary>
    public interface IConcurrentFamilyByViewTemplateCreator {
        FamilyByViewTemplateCreationResult Create(Eldeza.ModelsRepository.Connection.IRepositoryAccess access, FamilyByTemplateCreationContext context);
    }

    /// <summary>
    /// Contract wrapped by the leader-creator decorator. Both methods take read-write
    /// IRepositoryAccess, while the translator interface below takes only IRepositoryReadAccess.
    /// </summary>
    public interface IConcurrentLeaderByLeaderTemplateCreator {
        Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.BasicData.Leaders.ILeaderBase> CreateWithBasicTemplateProductValidation(Eldeza.ModelsRepository.Connection.IRepositoryAccess access, Eldeza.ModelsRepository.DataProvider.ViewId viewId, Eldeza.ModelsRepository.BasicData.Leaders.StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate);
        LeadersByTemplateRecreationStatus RecreateChangedLeaders(Eldeza.ModelsRepository.Connection.IRepositoryAccess access, Eldeza.ModelsRepository.DataProvider.ViewId viewId, Eldeza.ModelsRepository.BasicData.Leaders.StateOfViewWithLeadersByTemplate stateOfViewWithLeadersByTemplate, Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.FamilyId> oldLeaderByTemplateFamilyIds, System.Predicate<Eldeza.ModelsRepository.BasicData.Leaders.ITemplateLeaderReference> isChangedLeaderByTemplate, System.Predicate<Eldeza.ModelsRepository.DataProvider.ModelId> isValidLeaderTemplateProductId);
    }

    /// <summary>
    /// Contract wrapped by the internal translator decorator: one method copies properties between
    /// families, and two compare a required families composition with a destination product
    /// instance.
    /// </summary>
    public interface IFamilyByTemplateTranslator {
        void TranslateProperties(Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, Eldeza.Functional.Optional<Eldeza.ModelsRepository.DataProvider.ProductInstanceId> sourceBoundProductInstanceId, Eldeza.ModelsRepository.DataProvider.ProductInstanceId destinationBoundProductInstanceId, Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily, Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily destinationFamily);
        bool DoesMatchRequiredFamilies(Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, Eldeza.ModelsRepository.Products.IReadOnlyProduct requiredFamiliesComposition, Eldeza.ModelsRepository.Products.IReadOnlyProductInstance destinationProductInstance);
        Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.FamiliesMismatchInfo> GetFamilyMismatches(Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, Eldeza.ModelsRepository.Products.IReadOnlyProduct requiredFamiliesComposition, Eldeza.ModelsRepository.Products.IReadOnlyProductInstance destinationProductInstance);
    }
}
