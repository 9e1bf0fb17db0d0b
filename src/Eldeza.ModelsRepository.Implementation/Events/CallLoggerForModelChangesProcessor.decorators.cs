/*
 * Wraps a model-changes processor that is seen both as an IDataProviderChangeReactor and as an
 * IModelChangesProcessor, and logs its three reactor notifications with an entry, an elapsed-time
 * and an exception entry around each delegated call. The constructor takes one object and casts it
 * to both interfaces, so the wrapped value must implement both. All three methods call through the
 * reactor reference and rethrow any failure after logging it.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common;
using Prisarix.Common.Logging;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using ChangeDescription = Eldeza.ModelsRepository.DataProvider.ChangeDescription;
using IModelChangesProcessor = Eldeza.ModelsRepository.Implementation.Events.IModelChangesProcessor;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.CodeConventions.Attributes.DecorationAttributes;
using IDataProviderChangeReactor = Eldeza.ModelsRepository.DataProviderAccess.IDataProviderChangeReactor;

namespace Eldeza.ModelsRepository.Implementation.Events
{    
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
	[GeneratedSourceCode]
	[SkipFromTestCodeCoverageAttribute]
    internal sealed class CallLoggerForModelChangesProcessor : IDataProviderChangeReactor, Eldeza.ModelsRepository.Implementation.Events.IModelChangesProcessor
    {
		/// <summary>
		/// Both fields refer to the same wrapped object, held under the two interfaces this wrapper
		/// exposes.
		/// </summary>
		private readonly IDataProviderChangeReactor __item0;
		private readonly IModelChangesProcessor __item1;
		
		private readonly ILogger  _logger;
		
		/// <summary>
		/// Takes an object rather than one interface because the value is cast to both; a value
		/// that lacks either interface fails with InvalidCastException here, at construction.
		/// </summary>
		internal CallLoggerForModelChangesProcessor(object __value, ILogger logger)
        {
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value)); Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = (IDataProviderChangeReactor)__value;__item1 = (IModelChangesProcessor)__value;
        }
        #region interface Eldeza.ModelsRepository.DataProviderAccess.IDataProviderChangeReactor
		public void ModelStateChanged(ReadOnlyList<ChangeDescription> changeDescriptions)
        {
			const string __methodName = "Eldeza.ModelsRepository.Implementation.Events.ModelChangesProcessor.ModelStateChanged";
			
			var __invocationParameters = new System.Text.StringBuilder();
			// The change list is not formatted; fixed text naming its type is logged instead, so
			// the list is never enumerated for logging.
			__invocationParameters.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.DataProvider.ChangeDescription> changeDescriptions = RefLike type without ToString() method ");
			
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,
                __invocationParameters.ToString());
			// Timing begins after the entry log, so only the inner ModelStateChanged is measured.
			var __logCallWatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The list is passed on unchanged to the reactor side of the wrapped object.
				__item0.ModelStateChanged(changeDescriptions);
                __logCallWatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                    __methodName, __logCallWatch.ElapsedMilliseconds);
			}
            catch (Exception __exception)
            {
                // Failures are logged at warning level, and the bare throw keeps the original
                // stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
		/// <summary>
		/// Same pattern with no parameters, so the argument text logged is empty.
		/// </summary>
		public void VCSChanged()
        {
			const string __methodName = "Eldeza.ModelsRepository.Implementation.Events.ModelChangesProcessor.VCSChanged";
			
			var __invocationParameters = new System.Text.StringBuilder();
			
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,
                __invocationParameters.ToString());
			var __logCallWatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Delegates through the reactor reference, as the other two methods do.
				__item0.VCSChanged();
                __logCallWatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                    __methodName, __logCallWatch.ElapsedMilliseconds);
			}
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
		/// <summary>
		/// Same pattern again; only the logged method name and the delegated call differ.
		/// </summary>
		public void LocalChangesListChanged()
        {
			const string __methodName = "Eldeza.ModelsRepository.Implementation.Events.ModelChangesProcessor.LocalChangesListChanged";
			
			var __invocationParameters = new System.Text.StringBuilder();
			
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,
                __invocationParameters.ToString());
			var __logCallWatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item0.LocalChangesListChanged();
                __logCallWatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                    __methodName, __logCallWatch.ElapsedMilliseconds);
			}
            catch (Exception __exception)
            {
                // No elapsed time is logged when the inner call throws, only the warning.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
		#endregion
    }
}
