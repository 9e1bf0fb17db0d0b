#nullable enable
using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForTraceGraphicSymbolTransformer : IMovedFamilyTransformationSetter, IFamilyAccessor, IClonedFamilyTransformationSetter
    {
        private readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter __item0;
        private readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor __item1;
        private readonly global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter __item2;
        private readonly Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForTraceGraphicSymbolTransformer(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IClonedFamilyTransformationSetter)__value;
            __item1 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IFamilyAccessor)__value;
            __item2 = (global::Eldeza.ServerUtils.FamilyTransformationAccessors.IMovedFamilyTransformationSetter)__value;
        }

        public void TransformClonedFamily(global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily, global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily, global::Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy, global::Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap)
        {
            const string Qualifier = "Eldeza.ServerUtils.FamilyTransformationAccessors.TraceGraphicSymbolTransformer.TransformClonedFamily";

            var argumentData = new System.Text.StringBuilder();
            argumentData.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            argumentData.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily sourceFamily = {sourceFamily} ");
            argumentData.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily clonedFamily = {clonedFamily} ");
            argumentData.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy = {transformBy} ");
            argumentData.Append($"Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap = {cloneMap} ");
            _logger.Debug("{MethodName} is called {Arguments}", Qualifier, argumentData.ToString());
            
            var watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.TransformClonedFamily(readAccess, sourceFamily, clonedFamily, transformBy, cloneMap);
    
                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", Qualifier, watch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", Qualifier, exception);
                throw;
            }
        }
        public void TransformBy(global::Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily family, global::Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectAdditionalParameters additionalParameters, global::Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, global::Prisarix.Common.ValueObjects.Common.TransformationMatrix transformationMatrix)
        {
            const string Qualifier = "Eldeza.ServerUtils.FamilyTransformationAccessors.TraceGraphicSymbolTransformer.TransformBy";

            var argumentData = new System.Text.StringBuilder();
            argumentData.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily family = {family} ");
            argumentData.Append($"Eldeza.ServerUtils.Moving.DependencyProviders.MovedObjectAdditionalParameters additionalParameters = {additionalParameters} ");
            argumentData.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            argumentData.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transformationMatrix = {transformationMatrix} ");
            _logger.Debug("{MethodName} is called {Arguments}", Qualifier, argumentData.ToString());
            
            var watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item2.TransformBy(family, additionalParameters, readAccess, transformationMatrix);
    
                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", Qualifier, watch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", Qualifier, exception);
                throw;
            }
        }

        public Type BaseSupportingFamilyType
        {
            get
            {
                const string Qualifier = "Eldeza.ServerUtils.FamilyTransformationAccessors.TraceGraphicSymbolTransformer.get_BaseSupportingFamilyType";

                var argumentData = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", Qualifier, argumentData.ToString());
                
                var watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var result = __item1.BaseSupportingFamilyType;
                   
                    watch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", Qualifier, result, watch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", Qualifier, exception);
                    throw;
                }
            }
        }

    }
}
