/*
 * Wraps a model-change listener so that each of its three notifications is logged around the
 * delegated call: a debug entry on entry, a debug entry with elapsed milliseconds on return, and a
 * warning carrying the exception, which is then rethrown. None of the notifications returns a
 * value, so the return entry carries only the time. The change list is not formatted; the argument
 * log gets fixed text naming its type.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common;
using Prisarix.Common.Logging;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.CodeConventions.Attributes.DecorationAttributes;
using IConcurrentModelChangeDescriptionListener = Eldeza.ModelsRepository.Implementation.Events.IConcurrentModelChangeDescriptionListener;

namespace Eldeza.ModelsRepository.Implementation.Events
{    
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
	[GeneratedSourceCode]
	[SkipFromTestCodeCoverageAttribute]
    internal sealed class CallLoggerForConcurrentModelChangeDescriptionsPublisher : IConcurrentModelChangeDescriptionListener
    {
		/// <summary>
		/// The listener that receives every call once logging has started.
		/// </summary>
		private readonly IConcurrentModelChangeDescriptionListener __item0;
		
		private readonly ILogger  _logger;
		
		/// <summary>
		/// Both arguments are checked for null before any field is set.
		/// </summary>
		internal CallLoggerForConcurrentModelChangeDescriptionsPublisher(IConcurrentModelChangeDescriptionListener __value, ILogger logger)
        {
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value)); Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
        }
        #region interface Eldeza.ModelsRepository.Implementation.Events.IConcurrentModelChangeDescriptionListener
		public void OnModelChanged(ReadOnlyList<Eldeza.ModelsRepository.Implementation.Events.ModelChangeDescription> changeDescriptions)
        {
			const string __methodName = "Eldeza.ModelsRepository.Implementation.Events.ConcurrentModelChangeDescriptionsPublisher.OnModelChanged";
			
			var __invocationParameters = new System.Text.StringBuilder();
			// The list is described by fixed text with its type name and is never enumerated, so
			// the debug log does not depend on the list's size or contents.
			__invocationParameters.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.Implementation.Events.ModelChangeDescription> changeDescriptions = RefLike type without ToString() method ");
			
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,
                __invocationParameters.ToString());
			// Timing starts after the entry log and stops before the return log, so it measures
			// only the inner OnModelChanged.
			var __logCallWatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The same list the caller passed is handed on; the wrapper neither filters nor
				// reorders it.
				__item0.OnModelChanged(changeDescriptions);
                __logCallWatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                    __methodName, __logCallWatch.ElapsedMilliseconds);
			}
            catch (Exception __exception)
            {
                // Failures are logged at warning level rather than debug, and the exception then
                // propagates unchanged.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
		/// <summary>
		/// Same pattern with no parameters, so the argument text stays empty.
		/// </summary>
		public void OnVCSChanged()
        {
			const string __methodName = "Eldeza.ModelsRepository.Implementation.Events.ConcurrentModelChangeDescriptionsPublisher.OnVCSChanged";
			
			var __invocationParameters = new System.Text.StringBuilder();
			
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,
                __invocationParameters.ToString());
			var __logCallWatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The elapsed time measures only this inner call.
				__item0.OnVCSChanged();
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
		/// Same pattern again with no parameters; only the method name in the log differs.
		/// </summary>
		public void OnLocalChangesListChanged()
        {
			const string __methodName = "Eldeza.ModelsRepository.Implementation.Events.ConcurrentModelChangeDescriptionsPublisher.OnLocalChangesListChanged";
			
			var __invocationParameters = new System.Text.StringBuilder();
			
			_logger.Debug("{MethodName} is called {Arguments}", __methodName,
                __invocationParameters.ToString());
			var __logCallWatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item0.OnLocalChangesListChanged();
                __logCallWatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                    __methodName, __logCallWatch.ElapsedMilliseconds);
			}
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // A bare throw keeps the inner listener's stack trace for the caller.
                throw;
            }
        }
		#endregion
    }
}
