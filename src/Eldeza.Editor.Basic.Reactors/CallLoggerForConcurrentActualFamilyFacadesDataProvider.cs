/*
 * Wraps another facades data provider and logs every call to it without changing the result. Each
 * method logs its name and argument at Debug level and times the inner call with a stopwatch. It
 * then logs the returned dictionary and the elapsed milliseconds and returns the dictionary
 * unchanged. If the inner call throws, it logs a warning with the exception and rethrows it. The
 * two methods repeat the same steps and differ only in which inner method they forward to.
 */
using System;
using System.Diagnostics;
using System.Text;

using Prisarix.Common.Logging;

using Eldeza.Interceptors;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Editor.Basic.Reactors
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentActualFamilyFacadesDataProvider: IConcurrentActualFamilyFacadesDataProvider {

		/// <summary>
		/// The wrapped provider that does the actual work; set once in the constructor and never
		/// replaced, so every call on this wrapper reaches the same instance.
		/// </summary>
		private readonly IConcurrentActualFamilyFacadesDataProvider __item0;
        private readonly ILogger _logger;
		
		internal CallLoggerForConcurrentActualFamilyFacadesDataProvider(IConcurrentActualFamilyFacadesDataProvider __value, ILogger logger) {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
			
			_logger = logger;
			__item0 = __value;
        }

		public ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> GatherFacades(IRepositoryReadAccess readAccess) {
			// The logged name points at ConcurrentActualFamilyFacadesDataProvider rather than at
			// this wrapper class, so log entries read as calls to the wrapped provider.
			string MethodName = "Eldeza.Editor.Basic.Reactors.ConcurrentActualFamilyFacadesDataProvider.GatherFacades";            

			var __stringBuilder = new StringBuilder();
			// The argument text comes from the string form of readAccess, interpolated into a
			// fixed label that includes its type name.
			__stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
			
			_logger.Debug("{MethodName} is called {Arguments}", MethodName, __stringBuilder.ToString());

			var __stopWatch = System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var __returnValue = __item0.GatherFacades(readAccess);

				// Stopping before the log call keeps the time spent logging out of the reported
				// milliseconds.
				__stopWatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __returnValue, __stopWatch.ElapsedMilliseconds);

				return __returnValue;
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);

				// A bare throw rethrows the same exception with its original stack trace, so
				// callers see the inner provider's failure as if there were no wrapper; the
				// warning is the only side effect.
				throw;
			}
		}
		public ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> GatherFacadesIncludingHidden(IRepositoryReadAccess readAccess) {
			string MethodName = "Eldeza.Editor.Basic.Reactors.ConcurrentActualFamilyFacadesDataProvider.GatherFacadesIncludingHidden";            

			var __stringBuilder = new StringBuilder();
			__stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
			
			_logger.Debug("{MethodName} is called {Arguments}", MethodName, __stringBuilder.ToString());

			var __stopWatch = System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var __returnValue = __item0.GatherFacadesIncludingHidden(readAccess);

				__stopWatch.Stop();

				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __returnValue, __stopWatch.ElapsedMilliseconds);

				return __returnValue;
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", MethodName, __exception);

				throw;
			}
		}

	}
}
